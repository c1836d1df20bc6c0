/*
 * Displays a borderless progress dialog, hidden from the taskbar, with a fixed prompt; callers
 * update it only through SetProgressBarValue on a 0 to 100 bar and close it themselves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 等待窗口：课件视频准备播放时显示进度，由调用者在后台工作完成后关闭
    /// </summary>
    public class FrmWaitting : Form
    {
        private IContainer components;

        private Label lbPrompt;

        private ProgressBar pbProgress;

        public FrmWaitting()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 设置进度条的值（0～100，超出范围的值取边界值）
        /// </summary>
        public void SetProgressBarValue(int value)
        {
            // Clamping avoids the ArgumentOutOfRangeException that ProgressBar.Value throws for
            // out-of-range values; e.g. 120 becomes 100 and -5 becomes 0.
            if (value < this.pbProgress.Minimum)
            {
                value = this.pbProgress.Minimum;
            }
            else if (value > this.pbProgress.Maximum)
            {
                value = this.pbProgress.Maximum;
            }
            this.pbProgress.Value = value;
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
            this.lbPrompt = new Label();
            this.pbProgress = new ProgressBar();
            this.SuspendLayout();
            // lbPrompt
            this.lbPrompt.AutoSize = true;
            this.lbPrompt.BackColor = Color.Transparent;
            this.lbPrompt.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbPrompt.ForeColor = Color.White;
            this.lbPrompt.Location = new Point(20, 24);
            this.lbPrompt.Name = "lbPrompt";
            this.lbPrompt.Size = new Size(170, 21);
            this.lbPrompt.TabIndex = 0;
            this.lbPrompt.Text = "正在准备视频，请稍候...";
            // pbProgress
            this.pbProgress.Location = new Point(20, 70);
            this.pbProgress.Maximum = 100;
            this.pbProgress.Minimum = 0;
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new Size(260, 20);
            this.pbProgress.Style = ProgressBarStyle.Continuous;
            this.pbProgress.TabIndex = 1;
            // FrmWaitting
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.ClientSize = new Size(300, 120);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.lbPrompt);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmWaitting";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "请稍候";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
