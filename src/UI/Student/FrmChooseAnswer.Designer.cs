namespace LanriLor.UI.Student
{
    partial class FrmChooseAnswer
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbCountdown = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbFalse = new System.Windows.Forms.Label();
            this.lbTrue = new System.Windows.Forms.Label();
            this.lbF = new System.Windows.Forms.Label();
            this.lbE = new System.Windows.Forms.Label();
            this.lbD = new System.Windows.Forms.Label();
            this.lbC = new System.Windows.Forms.Label();
            this.lbB = new System.Windows.Forms.Label();
            this.lbA = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lbTips = new System.Windows.Forms.Label();
            this.lbSubmit = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbCountdown
            // 
            this.lbCountdown.AutoSize = true;
            this.lbCountdown.BackColor = System.Drawing.Color.Transparent;
            this.lbCountdown.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbCountdown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(212)))));
            this.lbCountdown.Location = new System.Drawing.Point(594, 19);
            this.lbCountdown.Name = "lbCountdown";
            this.lbCountdown.Size = new System.Drawing.Size(65, 20);
            this.lbCountdown.TabIndex = 0;
            this.lbCountdown.Text = "倒计时：";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(29)))), ((int)(((byte)(33)))));
            this.groupBox1.Controls.Add(this.lbFalse);
            this.groupBox1.Controls.Add(this.lbTrue);
            this.groupBox1.Controls.Add(this.lbF);
            this.groupBox1.Controls.Add(this.lbE);
            this.groupBox1.Controls.Add(this.lbD);
            this.groupBox1.Controls.Add(this.lbC);
            this.groupBox1.Controls.Add(this.lbB);
            this.groupBox1.Controls.Add(this.lbA);
            this.groupBox1.Location = new System.Drawing.Point(3, 91);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(711, 210);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.groupBox1_Paint);
            // 
            // lbFalse
            // 
            this.lbFalse.BackColor = System.Drawing.Color.Transparent;
            this.lbFalse.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbFalse.ForeColor = System.Drawing.Color.White;
            this.lbFalse.Image = global::LanriLor.Properties.Resources.FrmChooseAnswer_FalseNotChecked;
            this.lbFalse.Location = new System.Drawing.Point(458, 92);
            this.lbFalse.Name = "lbFalse";
            this.lbFalse.Size = new System.Drawing.Size(64, 64);
            this.lbFalse.TabIndex = 8;
            this.lbFalse.Tag = "False";
            this.lbFalse.Click += new System.EventHandler(this.Label_Click);
            // 
            // lbTrue
            // 
            this.lbTrue.BackColor = System.Drawing.Color.Transparent;
            this.lbTrue.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbTrue.ForeColor = System.Drawing.Color.White;
            this.lbTrue.Image = global::LanriLor.Properties.Resources.FrmChooseAnswer_TrueNotChecked;
            this.lbTrue.Location = new System.Drawing.Point(172, 92);
            this.lbTrue.Name = "lbTrue";
            this.lbTrue.Size = new System.Drawing.Size(64, 64);
            this.lbTrue.TabIndex = 7;
            this.lbTrue.Tag = "True";
            this.lbTrue.Click += new System.EventHandler(this.Label_Click);
            // 
            // lbF
            // 
            this.lbF.BackColor = System.Drawing.Color.Transparent;
            this.lbF.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbF.ForeColor = System.Drawing.Color.White;
            this.lbF.Image = global::LanriLor.Properties.Resources.FrmChooseAnswer_FNotChecked;
            this.lbF.Location = new System.Drawing.Point(591, 144);
            this.lbF.Name = "lbF";
            this.lbF.Size = new System.Drawing.Size(64, 64);
            this.lbF.TabIndex = 6;
            this.lbF.Tag = "F";
            this.lbF.Click += new System.EventHandler(this.Label_Click);
            // 
            // lbE
            // 
            this.lbE.BackColor = System.Drawing.Color.Transparent;
            this.lbE.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbE.ForeColor = System.Drawing.Color.White;
            this.lbE.Image = global::LanriLor.Properties.Resources.FrmChooseAnswer_ENotChecked;
            this.lbE.Location = new System.Drawing.Point(317, 144);
            this.lbE.Name = "lbE";
            this.lbE.Size = new System.Drawing.Size(64, 64);
            this.lbE.TabIndex = 5;
            this.lbE.Tag = "E";
            this.lbE.Click += new System.EventHandler(this.Label_Click);
            // 
            // lbD
            // 
            this.lbD.BackColor = System.Drawing.Color.Transparent;
            this.lbD.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbD.ForeColor = System.Drawing.Color.White;
            this.lbD.Image = global::LanriLor.Properties.Resources.FrmChooseAnswer_DNotChecked;
            this.lbD.Location = new System.Drawing.Point(60, 144);
            this.lbD.Name = "lbD";
            this.lbD.Size = new System.Drawing.Size(64, 64);
            this.lbD.TabIndex = 4;
            this.lbD.Tag = "D";
            this.lbD.Click += new System.EventHandler(this.Label_Click);
            // 
            // lbC
            // 
            this.lbC.BackColor = System.Drawing.Color.Transparent;
            this.lbC.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbC.ForeColor = System.Drawing.Color.White;
            this.lbC.Image = global::LanriLor.Properties.Resources.FrmChooseAnswer_CNotChecked;
            this.lbC.Location = new System.Drawing.Point(591, 39);
            this.lbC.Name = "lbC";
            this.lbC.Size = new System.Drawing.Size(64, 64);
            this.lbC.TabIndex = 3;
            this.lbC.Tag = "C";
            this.lbC.Click += new System.EventHandler(this.Label_Click);
            // 
            // lbB
            // 
            this.lbB.BackColor = System.Drawing.Color.Transparent;
            this.lbB.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbB.ForeColor = System.Drawing.Color.White;
            this.lbB.Image = global::LanriLor.Properties.Resources.FrmChooseAnswer_BNotChecked;
            this.lbB.Location = new System.Drawing.Point(317, 39);
            this.lbB.Name = "lbB";
            this.lbB.Size = new System.Drawing.Size(64, 64);
            this.lbB.TabIndex = 2;
            this.lbB.Tag = "B";
            this.lbB.Click += new System.EventHandler(this.Label_Click);
            // 
            // lbA
            // 
            this.lbA.BackColor = System.Drawing.Color.Transparent;
            this.lbA.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbA.ForeColor = System.Drawing.Color.White;
            this.lbA.Image = global::LanriLor.Properties.Resources.FrmChooseAnswer_ANotChecked;
            this.lbA.Location = new System.Drawing.Point(60, 39);
            this.lbA.Name = "lbA";
            this.lbA.Size = new System.Drawing.Size(64, 64);
            this.lbA.TabIndex = 1;
            this.lbA.Tag = "A";
            this.lbA.Click += new System.EventHandler(this.Label_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lbTips
            // 
            this.lbTips.AutoSize = true;
            this.lbTips.BackColor = System.Drawing.Color.Transparent;
            this.lbTips.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbTips.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(212)))));
            this.lbTips.Location = new System.Drawing.Point(257, 313);
            this.lbTips.Name = "lbTips";
            this.lbTips.Size = new System.Drawing.Size(191, 20);
            this.lbTips.TabIndex = 2;
            this.lbTips.Text = "请确认答案后点击选项后提交";
            // 
            // lbSubmit
            // 
            this.lbSubmit.AutoSize = true;
            this.lbSubmit.BackColor = System.Drawing.Color.Transparent;
            this.lbSubmit.Font = new System.Drawing.Font("微软雅黑", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbSubmit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(212)))));
            this.lbSubmit.Location = new System.Drawing.Point(333, 351);
            this.lbSubmit.Name = "lbSubmit";
            this.lbSubmit.Size = new System.Drawing.Size(52, 27);
            this.lbSubmit.TabIndex = 3;
            this.lbSubmit.Text = "提交";
            this.lbSubmit.Click += new System.EventHandler(this.lbSubmit_Click);
            this.lbSubmit.MouseEnter += new System.EventHandler(this.lbSubmit_MouseEnter);
            this.lbSubmit.MouseLeave += new System.EventHandler(this.lbSubmit_MouseLeave);
            // 
            // FrmChooseAnswer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::LanriLor.Properties.Resources.FrmChooseAnswer_Background;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(716, 389);
            this.Controls.Add(this.lbSubmit);
            this.Controls.Add(this.lbTips);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbCountdown);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmChooseAnswer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbCountdown;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lbA;
        private System.Windows.Forms.Label lbB;
        private System.Windows.Forms.Label lbD;
        private System.Windows.Forms.Label lbC;
        private System.Windows.Forms.Label lbE;
        private System.Windows.Forms.Label lbF;
        private System.Windows.Forms.Label lbTrue;
        private System.Windows.Forms.Label lbFalse;
        private System.Windows.Forms.Label lbTips;
        private System.Windows.Forms.Label lbSubmit;
    }
}
