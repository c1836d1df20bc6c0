/*
 * Shows help text fetched from the web service in a borderless, topmost window. showText calls
 * GetHelpTxt(0) and passes the result's flags to WebUtility.Check. The form is shown only when the
 * call succeeds and the check passes; an exception is reported in a message box and the window
 * stays hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Utility;
using LanriLor.WebReference;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 课堂帮助：showText 从服务器取帮助文字（GetHelpTxt）并显示本窗口
    /// </summary>
    public class FrmHelp : Form
    {
        private IContainer components;

        private Label lbTitle;

        private TextBox tbHelp;

        private Button btnClose;

        public FrmHelp()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 取帮助文字并显示；取不到时提示原因，不显示窗口
        /// </summary>
        public void showText()
        {
            HelpTxtResult result;
            try
            {
                using (MyWebService webService = new MyWebService())
                {
                    result = webService.GetHelpTxt(0);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("获取帮助失败：" + ex.Message);
                return;
            }
            if (!WebUtility.Check(result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
            {
                return;
            }
            // 服务器的文字可能只用 \n 换行，TextBox 需要 \r\n
            string text = result.HelpTxt ?? string.Empty;
            // Turning \r\n into \n first stops existing pairs from becoming \r\r\n: "a\r\nb\nc"
            // becomes "a\nb\nc", then "a\r\nb\r\nc".
            this.tbHelp.Text = text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            // Puts the caret at the start instead of leaving the text selected.
            this.tbHelp.Select(0, 0);
            this.Show();
            this.Activate();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.lbTitle = new Label();
            this.tbHelp = new TextBox();
            this.btnClose = new Button();
            this.SuspendLayout();
            // lbTitle
            this.lbTitle.AutoSize = true;
            this.lbTitle.Font = new Font("微软雅黑", 14f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.lbTitle.ForeColor = Color.White;
            this.lbTitle.Location = new Point(20, 15);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "帮助";
            // tbHelp
            this.tbHelp.BackColor = Color.FromArgb(58, 58, 58);
            this.tbHelp.BorderStyle = BorderStyle.None;
            this.tbHelp.Font = new Font("微软雅黑", 11f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.tbHelp.ForeColor = Color.White;
            this.tbHelp.Location = new Point(20, 55);
            this.tbHelp.Multiline = true;
            this.tbHelp.Name = "tbHelp";
            this.tbHelp.ReadOnly = true;
            this.tbHelp.ScrollBars = ScrollBars.Vertical;
            this.tbHelp.Size = new Size(560, 370);
            this.tbHelp.TabIndex = 1;
            // btnClose
            this.btnClose.BackColor = Color.FromArgb(44, 156, 218);
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnClose.ForeColor = Color.White;
            this.btnClose.Location = new Point(455, 440);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(125, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // FrmHelp
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(600, 490);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.tbHelp);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmHelp";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "帮助";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
