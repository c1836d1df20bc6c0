namespace LanriLor.UI.Student
{
    partial class FrmRankingPublish
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lbTitleAnswer = new System.Windows.Forms.Label();
            this.lbTitleStatus = new System.Windows.Forms.Label();
            this.lbTitleTime = new System.Windows.Forms.Label();
            this.lbTitleName = new System.Windows.Forms.Label();
            this.lbTitleRanking = new System.Windows.Forms.Label();
            this.lbClose = new System.Windows.Forms.Label();
            this.pnlRanking = new System.Windows.Forms.Panel();
            this.lbRightAnwser = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackColor = System.Drawing.Color.Transparent;
            this.pnlTitle.Controls.Add(this.lbTitleAnswer);
            this.pnlTitle.Controls.Add(this.lbTitleStatus);
            this.pnlTitle.Controls.Add(this.lbTitleTime);
            this.pnlTitle.Controls.Add(this.lbTitleName);
            this.pnlTitle.Controls.Add(this.lbTitleRanking);
            this.pnlTitle.Location = new System.Drawing.Point(4, 49);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(710, 45);
            this.pnlTitle.TabIndex = 1;
            // 
            // lbTitleAnswer
            // 
            this.lbTitleAnswer.AutoSize = true;
            this.lbTitleAnswer.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitleAnswer.ForeColor = System.Drawing.Color.FromArgb(211, 211, 212);
            this.lbTitleAnswer.Location = new System.Drawing.Point(630, 13);
            this.lbTitleAnswer.Name = "lbTitleAnswer";
            this.lbTitleAnswer.Size = new System.Drawing.Size(39, 20);
            this.lbTitleAnswer.TabIndex = 4;
            this.lbTitleAnswer.Text = "答案";
            // 
            // lbTitleStatus
            // 
            this.lbTitleStatus.AutoSize = true;
            this.lbTitleStatus.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitleStatus.ForeColor = System.Drawing.Color.FromArgb(211, 211, 212);
            this.lbTitleStatus.Location = new System.Drawing.Point(465, 13);
            this.lbTitleStatus.Name = "lbTitleStatus";
            this.lbTitleStatus.Size = new System.Drawing.Size(39, 20);
            this.lbTitleStatus.TabIndex = 3;
            this.lbTitleStatus.Text = "状态";
            // 
            // lbTitleTime
            // 
            this.lbTitleTime.AutoSize = true;
            this.lbTitleTime.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitleTime.ForeColor = System.Drawing.Color.FromArgb(211, 211, 212);
            this.lbTitleTime.Location = new System.Drawing.Point(302, 13);
            this.lbTitleTime.Name = "lbTitleTime";
            this.lbTitleTime.Size = new System.Drawing.Size(39, 20);
            this.lbTitleTime.TabIndex = 2;
            this.lbTitleTime.Text = "时间";
            // 
            // lbTitleName
            // 
            this.lbTitleName.AutoSize = true;
            this.lbTitleName.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitleName.ForeColor = System.Drawing.Color.FromArgb(211, 211, 212);
            this.lbTitleName.Location = new System.Drawing.Point(155, 13);
            this.lbTitleName.Name = "lbTitleName";
            this.lbTitleName.Size = new System.Drawing.Size(39, 20);
            this.lbTitleName.TabIndex = 1;
            this.lbTitleName.Text = "姓名";
            // 
            // lbTitleRanking
            // 
            this.lbTitleRanking.AutoSize = true;
            this.lbTitleRanking.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitleRanking.ForeColor = System.Drawing.Color.FromArgb(211, 211, 212);
            this.lbTitleRanking.Location = new System.Drawing.Point(25, 13);
            this.lbTitleRanking.Name = "lbTitleRanking";
            this.lbTitleRanking.Size = new System.Drawing.Size(39, 20);
            this.lbTitleRanking.TabIndex = 0;
            this.lbTitleRanking.Text = "排名";
            // 
            // lbClose
            // 
            this.lbClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbClose.Image = global::LanriLor.Properties.Resources.FrmQuestion_Close;
            this.lbClose.Location = new System.Drawing.Point(669, 2);
            this.lbClose.Name = "lbClose";
            this.lbClose.Size = new System.Drawing.Size(45, 45);
            this.lbClose.TabIndex = 3;
            this.lbClose.Click += new System.EventHandler(this.lbClose_Click);
            // 
            // pnlRanking
            // 
            this.pnlRanking.AutoScroll = true;
            this.pnlRanking.BackColor = System.Drawing.Color.Transparent;
            this.pnlRanking.Location = new System.Drawing.Point(3, 94);
            this.pnlRanking.Name = "pnlRanking";
            this.pnlRanking.Size = new System.Drawing.Size(710, 244);
            this.pnlRanking.TabIndex = 4;
            // 
            // lbRightAnwser
            // 
            this.lbRightAnwser.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbRightAnwser.ForeColor = System.Drawing.Color.FromArgb(211, 211, 212);
            this.lbRightAnwser.Location = new System.Drawing.Point(307, 346);
            this.lbRightAnwser.Name = "lbRightAnwser";
            this.lbRightAnwser.Size = new System.Drawing.Size(100, 39);
            this.lbRightAnwser.TabIndex = 5;
            this.lbRightAnwser.Text = "正确答案：";
            this.lbRightAnwser.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 10000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // FrmRankingPublish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(28, 29, 33);
            this.BackgroundImage = global::LanriLor.Properties.Resources.FrmRankingPublish_Background;
            this.ClientSize = new System.Drawing.Size(716, 389);
            this.Controls.Add(this.lbRightAnwser);
            this.Controls.Add(this.pnlRanking);
            this.Controls.Add(this.lbClose);
            this.Controls.Add(this.pnlTitle);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FrmRankingPublish";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Label lbTitleAnswer;
        private System.Windows.Forms.Label lbTitleStatus;
        private System.Windows.Forms.Label lbTitleTime;
        private System.Windows.Forms.Label lbTitleName;
        private System.Windows.Forms.Label lbTitleRanking;
        private System.Windows.Forms.Label lbClose;
        private System.Windows.Forms.Panel pnlRanking;
        private System.Windows.Forms.Label lbRightAnwser;
        private System.Windows.Forms.Timer timer;
    }
}
