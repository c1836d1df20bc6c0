/*
 * Asks for one personal tag in a small borderless dialog. OK closes it only when the trimmed text
 * is non-empty, and Cancel closes it with DialogResult.No. The caller then reads the trimmed text
 * through GetText.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Properties;
using LanriLor.Utility;

namespace LanriLor.UI.Teacher
{
    /// <summary>
    /// 输入一个个人标签的对话框。GetText 在关闭后仍可读取。
    /// </summary>
    public class FrmPersonalLabel : Form
    {
        private IContainer components;

        private Button btnYes;

        private Button btnNo;

        private PictureBox pictureBox1;

        private TextBox tbLabel;

        private Label lbLabel;

        public FrmPersonalLabel()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, because tbLabel does not exist before that.
            ControlUtility.SetLengthLimit(this.tbLabel);
        }

        /// <summary>
        /// 输入的标签文字（已去空格）
        /// </summary>
        public string GetText()
        {
            return this.tbLabel.Text.Trim();
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            // An empty or blank tag is refused and the dialog stays open.
            if (this.tbLabel.Text.Trim() == string.Empty)
            {
                MessageBox.Show("个人标签不能为空");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            // Cancel yields No rather than Cancel, so callers should test for OK.
            this.DialogResult = DialogResult.No;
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
            this.btnYes = PageControls.CreateDialogButton("确定", true, 155, 83, this.btnYes_Click);
            this.btnNo = PageControls.CreateDialogButton("取消", false, 20, 83, this.btnNo_Click);
            this.pictureBox1 = new PictureBox();
            this.tbLabel = new TextBox();
            this.lbLabel = PageControls.CreateLabel("标签：", 29, 26, 12f, Color.White);
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            // pictureBox1
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.BackgroundImage = Resources.Common_Input;
            this.pictureBox1.Location = new Point(20, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(260, 34);
            this.pictureBox1.TabStop = false;
            // tbLabel
            this.tbLabel.BackColor = PageControls.InputBack;
            this.tbLabel.BorderStyle = BorderStyle.None;
            this.tbLabel.Font = PageControls.CreateFont(12f);
            this.tbLabel.ForeColor = Color.White;
            this.tbLabel.Location = new Point(83, 26);
            this.tbLabel.MaxLength = 16;
            this.tbLabel.Name = "tbLabel";
            this.tbLabel.Size = new Size(187, 22);
            this.tbLabel.TabIndex = 0;
            this.lbLabel.BackColor = PageControls.InputBack;
            // FrmPersonalLabel
            this.AcceptButton = this.btnYes;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = PageControls.DialogBack;
            this.BackgroundImage = Resources.Common_SmallBackground;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(300, 140);
            this.Controls.Add(this.tbLabel);
            this.Controls.Add(this.lbLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmPersonalLabel";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "个人标签";
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
