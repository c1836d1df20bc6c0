/*
 * Shows a title and message in a borderless, topmost form whose outcome is reported only through
 * DialogResult. Every way out (action button, close button or timer tick) first disables the
 * timer, so a later tick cannot overwrite a result already chosen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Properties;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 提示框：标题、内容、可选的操作按钮，可定时自动关闭。
    /// 操作按钮返回 Yes；关闭按钮或超时返回 Cancel。
    /// </summary>
    public class FrmMessageBox : Form
    {
        private IContainer components;

        private Label lbTitle;

        private Label lbMessage;

        private Button btnYes;

        private Button btnClose;

        private Timer timerClose;

        /// <summary>
        /// autoClose 为 true 时，autoCloseMs 毫秒后自动关闭
        /// </summary>
        public FrmMessageBox(string title, string message, bool autoClose, int autoCloseMs)
        {
            this.InitializeComponent();
            this.Text = title;
            this.lbTitle.Text = title;
            this.lbMessage.Text = message;
            // Timer.Interval rejects values below 1, so a zero or negative delay leaves the timer
            // off and the box never closes by itself.
            if (autoClose && autoCloseMs > 0)
            {
                this.timerClose.Interval = autoCloseMs;
                this.timerClose.Enabled = true;
            }
        }

        /// <summary>
        /// 显示或隐藏操作按钮
        /// </summary>
        public void SetBtnVisibile(bool visible)
        {
            // btnYes starts hidden, so a caller must show it before a Yes result is possible.
            this.btnYes.Visible = visible;
        }

        /// <summary>
        /// 设置操作按钮文字
        /// </summary>
        public void SetBtnText(string text)
        {
            this.btnYes.Text = text;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            this.timerClose.Enabled = false;
            this.DialogResult = DialogResult.Yes;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.timerClose.Enabled = false;
            this.DialogResult = DialogResult.Cancel;
        }

        private void timerClose_Tick(object sender, EventArgs e)
        {
            // The first tick after the interval acts as a one-shot timeout and yields Cancel, the
            // same result as the close button.
            this.timerClose.Enabled = false;
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lbTitle = new Label();
            this.lbMessage = new Label();
            this.btnYes = new Button();
            this.btnClose = new Button();
            this.timerClose = new Timer(this.components);
            this.SuspendLayout();
            // lbTitle
            this.lbTitle.BackColor = Color.Transparent;
            this.lbTitle.Font = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.lbTitle.ForeColor = Color.White;
            this.lbTitle.Location = new Point(20, 12);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new Size(300, 24);
            this.lbTitle.TabIndex = 0;
            // lbMessage
            this.lbMessage.BackColor = Color.Transparent;
            this.lbMessage.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbMessage.ForeColor = Color.White;
            this.lbMessage.Location = new Point(20, 45);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new Size(340, 80);
            this.lbMessage.TabIndex = 1;
            // btnYes
            this.btnYes.BackColor = Color.FromArgb(63, 65, 72);
            this.btnYes.BackgroundImage = Resources.Common_Confirm;
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatStyle = FlatStyle.Flat;
            this.btnYes.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnYes.ForeColor = Color.White;
            this.btnYes.Location = new Point(235, 135);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(125, 30);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "确定";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Visible = false;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // btnClose
            this.btnClose.BackColor = Color.FromArgb(63, 65, 72);
            this.btnClose.BackgroundImage = Resources.Common_Cancel;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnClose.ForeColor = Color.White;
            this.btnClose.Location = new Point(100, 135);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(125, 30);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // timerClose
            this.timerClose.Tick += new EventHandler(this.timerClose_Tick);
            // FrmMessageBox
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(380, 180);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.lbTitle);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmMessageBox";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
