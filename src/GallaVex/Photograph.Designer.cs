namespace GallaVex
{
    partial class Photograph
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbChangeCamera = new System.Windows.Forms.Label();
            this.lbPathText = new System.Windows.Forms.Label();
            this.lbPath = new System.Windows.Forms.Label();
            this.plPhotograph = new System.Windows.Forms.Panel();
            this.plResolutionPullDown = new System.Windows.Forms.Panel();
            this.lbResolutionChoose = new System.Windows.Forms.Label();
            this.lbResolution = new System.Windows.Forms.Label();
            this.lbNo = new System.Windows.Forms.Label();
            this.lbYes = new System.Windows.Forms.Label();
            this.yesChoose = new System.Windows.Forms.PictureBox();
            this.noChoose = new System.Windows.Forms.PictureBox();
            this.lbEditChoose = new System.Windows.Forms.Label();
            this.plCameraPullDown = new System.Windows.Forms.Panel();
            this.lbCameraChoose = new System.Windows.Forms.Label();
            this.btnPath = new System.Windows.Forms.Button();
            this.btnPhotograph = new System.Windows.Forms.Button();
            this.lbCamera = new System.Windows.Forms.Label();
            this.pbTop = new System.Windows.Forms.PictureBox();
            this.lbTitle = new System.Windows.Forms.Label();
            this.pbPhotograph = new System.Windows.Forms.PictureBox();
            this.pbPhotographBG = new System.Windows.Forms.PictureBox();
            this.plPhotograph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.yesChoose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noChoose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhotograph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhotographBG)).BeginInit();
            this.SuspendLayout();
            // 
            // lbChangeCamera
            // 
            this.lbChangeCamera.AutoSize = true;
            this.lbChangeCamera.BackColor = System.Drawing.Color.Transparent;
            this.lbChangeCamera.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbChangeCamera.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbChangeCamera.Location = new System.Drawing.Point(76, 53);
            this.lbChangeCamera.Name = "lbChangeCamera";
            this.lbChangeCamera.Size = new System.Drawing.Size(116, 20);
            this.lbChangeCamera.TabIndex = 24;
            this.lbChangeCamera.Text = "正在调整摄像头...";
            this.lbChangeCamera.Visible = false;
            // 
            // lbPathText
            // 
            this.lbPathText.BackColor = System.Drawing.Color.Transparent;
            this.lbPathText.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbPathText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbPathText.Location = new System.Drawing.Point(159, 575);
            this.lbPathText.Name = "lbPathText";
            this.lbPathText.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbPathText.Size = new System.Drawing.Size(550, 42);
            this.lbPathText.TabIndex = 26;
            this.lbPathText.Text = "C:\\";
            this.lbPathText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPath
            // 
            this.lbPath.AutoSize = true;
            this.lbPath.BackColor = System.Drawing.Color.Transparent;
            this.lbPath.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbPath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbPath.Location = new System.Drawing.Point(72, 586);
            this.lbPath.Name = "lbPath";
            this.lbPath.Size = new System.Drawing.Size(79, 20);
            this.lbPath.TabIndex = 25;
            this.lbPath.Text = "保存路径：";
            // 
            // plPhotograph
            // 
            this.plPhotograph.Controls.Add(this.plResolutionPullDown);
            this.plPhotograph.Controls.Add(this.lbResolutionChoose);
            this.plPhotograph.Controls.Add(this.lbResolution);
            this.plPhotograph.Controls.Add(this.lbNo);
            this.plPhotograph.Controls.Add(this.lbYes);
            this.plPhotograph.Controls.Add(this.yesChoose);
            this.plPhotograph.Controls.Add(this.noChoose);
            this.plPhotograph.Controls.Add(this.lbEditChoose);
            this.plPhotograph.Controls.Add(this.plCameraPullDown);
            this.plPhotograph.Controls.Add(this.lbCameraChoose);
            this.plPhotograph.Controls.Add(this.btnPath);
            this.plPhotograph.Controls.Add(this.btnPhotograph);
            this.plPhotograph.Controls.Add(this.lbCamera);
            this.plPhotograph.Controls.Add(this.pbTop);
            this.plPhotograph.Controls.Add(this.lbTitle);
            this.plPhotograph.Dock = System.Windows.Forms.DockStyle.Right;
            this.plPhotograph.Location = new System.Drawing.Point(805, 0);
            this.plPhotograph.Name = "plPhotograph";
            this.plPhotograph.Size = new System.Drawing.Size(240, 633);
            this.plPhotograph.TabIndex = 27;
            this.plPhotograph.Click += new System.EventHandler(this.plPhotograph_Click);
            // 
            // plResolutionPullDown
            // 
            this.plResolutionPullDown.AutoScroll = true;
            this.plResolutionPullDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
            this.plResolutionPullDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plResolutionPullDown.Location = new System.Drawing.Point(23, 338);
            this.plResolutionPullDown.Name = "plResolutionPullDown";
            this.plResolutionPullDown.Size = new System.Drawing.Size(197, 0);
            this.plResolutionPullDown.TabIndex = 38;
            this.plResolutionPullDown.Visible = false;
            // 
            // lbResolutionChoose
            // 
            this.lbResolutionChoose.BackColor = System.Drawing.Color.Transparent;
            this.lbResolutionChoose.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbResolutionChoose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbResolutionChoose.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbResolutionChoose.ForeColor = System.Drawing.Color.DarkGray;
            this.lbResolutionChoose.Image = global::LanriLor.Properties.Resources.p_下拉按钮;
            this.lbResolutionChoose.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbResolutionChoose.Location = new System.Drawing.Point(23, 305);
            this.lbResolutionChoose.Name = "lbResolutionChoose";
            this.lbResolutionChoose.Size = new System.Drawing.Size(197, 30);
            this.lbResolutionChoose.TabIndex = 37;
            this.lbResolutionChoose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbResolutionChoose.Click += new System.EventHandler(this.lbResolutionChoose_Click);
            // 
            // lbResolution
            // 
            this.lbResolution.AutoSize = true;
            this.lbResolution.BackColor = System.Drawing.Color.Transparent;
            this.lbResolution.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbResolution.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbResolution.Location = new System.Drawing.Point(20, 283);
            this.lbResolution.Name = "lbResolution";
            this.lbResolution.Size = new System.Drawing.Size(65, 20);
            this.lbResolution.TabIndex = 36;
            this.lbResolution.Text = "分辨率：";
            // 
            // lbNo
            // 
            this.lbNo.AutoSize = true;
            this.lbNo.BackColor = System.Drawing.Color.Transparent;
            this.lbNo.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbNo.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbNo.Location = new System.Drawing.Point(140, 160);
            this.lbNo.Name = "lbNo";
            this.lbNo.Size = new System.Drawing.Size(54, 20);
            this.lbNo.TabIndex = 35;
            this.lbNo.Text = "不编辑:";
            // 
            // lbYes
            // 
            this.lbYes.AutoSize = true;
            this.lbYes.BackColor = System.Drawing.Color.Transparent;
            this.lbYes.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbYes.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbYes.Location = new System.Drawing.Point(21, 160);
            this.lbYes.Name = "lbYes";
            this.lbYes.Size = new System.Drawing.Size(40, 20);
            this.lbYes.TabIndex = 34;
            this.lbYes.Text = "编辑:";
            // 
            // yesChoose
            // 
            this.yesChoose.BackColor = System.Drawing.Color.Transparent;
            this.yesChoose.BackgroundImage = global::LanriLor.Properties.Resources.p_空心圆_状态;
            this.yesChoose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.yesChoose.Location = new System.Drawing.Point(68, 164);
            this.yesChoose.Name = "yesChoose";
            this.yesChoose.Size = new System.Drawing.Size(13, 13);
            this.yesChoose.TabIndex = 33;
            this.yesChoose.TabStop = false;
            this.yesChoose.Click += new System.EventHandler(this.yesChoose_Click);
            // 
            // noChoose
            // 
            this.noChoose.BackColor = System.Drawing.Color.Transparent;
            this.noChoose.BackgroundImage = global::LanriLor.Properties.Resources.p_实心圆;
            this.noChoose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.noChoose.Location = new System.Drawing.Point(201, 164);
            this.noChoose.Name = "noChoose";
            this.noChoose.Size = new System.Drawing.Size(13, 13);
            this.noChoose.TabIndex = 30;
            this.noChoose.TabStop = false;
            this.noChoose.Click += new System.EventHandler(this.noChoose_Click);
            // 
            // lbEditChoose
            // 
            this.lbEditChoose.AutoSize = true;
            this.lbEditChoose.BackColor = System.Drawing.Color.Transparent;
            this.lbEditChoose.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbEditChoose.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbEditChoose.Location = new System.Drawing.Point(19, 132);
            this.lbEditChoose.Name = "lbEditChoose";
            this.lbEditChoose.Size = new System.Drawing.Size(163, 20);
            this.lbEditChoose.TabIndex = 29;
            this.lbEditChoose.Text = "拍照之后是否编辑图片：";
            // 
            // plCameraPullDown
            // 
            this.plCameraPullDown.AutoScroll = true;
            this.plCameraPullDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
            this.plCameraPullDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plCameraPullDown.Location = new System.Drawing.Point(23, 258);
            this.plCameraPullDown.Name = "plCameraPullDown";
            this.plCameraPullDown.Size = new System.Drawing.Size(197, 0);
            this.plCameraPullDown.TabIndex = 28;
            this.plCameraPullDown.Visible = false;
            // 
            // lbCameraChoose
            // 
            this.lbCameraChoose.BackColor = System.Drawing.Color.Transparent;
            this.lbCameraChoose.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbCameraChoose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbCameraChoose.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCameraChoose.ForeColor = System.Drawing.Color.DarkGray;
            this.lbCameraChoose.Image = global::LanriLor.Properties.Resources.p_下拉按钮;
            this.lbCameraChoose.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbCameraChoose.Location = new System.Drawing.Point(23, 225);
            this.lbCameraChoose.Name = "lbCameraChoose";
            this.lbCameraChoose.Size = new System.Drawing.Size(197, 30);
            this.lbCameraChoose.TabIndex = 27;
            this.lbCameraChoose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCameraChoose.Click += new System.EventHandler(this.lbCameraChoose_Click);
            // 
            // btnPath
            // 
            this.btnPath.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(65)))), ((int)(((byte)(72)))));
            this.btnPath.BackgroundImage = global::LanriLor.Properties.Resources.p_白色框;
            this.btnPath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnPath.FlatAppearance.BorderSize = 0;
            this.btnPath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPath.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPath.ForeColor = System.Drawing.Color.White;
            this.btnPath.Location = new System.Drawing.Point(54, 513);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(130, 39);
            this.btnPath.TabIndex = 18;
            this.btnPath.Text = "选择路径";
            this.btnPath.UseVisualStyleBackColor = false;
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            this.btnPath.MouseEnter += new System.EventHandler(this.btnPath_MouseEnter);
            this.btnPath.MouseLeave += new System.EventHandler(this.btnPath_MouseLeave);
            // 
            // btnPhotograph
            // 
            this.btnPhotograph.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(65)))), ((int)(((byte)(72)))));
            this.btnPhotograph.BackgroundImage = global::LanriLor.Properties.Resources.p_白色框;
            this.btnPhotograph.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnPhotograph.FlatAppearance.BorderSize = 0;
            this.btnPhotograph.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPhotograph.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPhotograph.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPhotograph.ForeColor = System.Drawing.Color.White;
            this.btnPhotograph.Location = new System.Drawing.Point(54, 438);
            this.btnPhotograph.Name = "btnPhotograph";
            this.btnPhotograph.Size = new System.Drawing.Size(130, 39);
            this.btnPhotograph.TabIndex = 14;
            this.btnPhotograph.Text = "拍照";
            this.btnPhotograph.UseVisualStyleBackColor = false;
            this.btnPhotograph.Click += new System.EventHandler(this.btnPhotograph_Click);
            this.btnPhotograph.MouseEnter += new System.EventHandler(this.btnPhotograph_MouseEnter);
            this.btnPhotograph.MouseLeave += new System.EventHandler(this.btnPhotograph_MouseLeave);
            // 
            // lbCamera
            // 
            this.lbCamera.AutoSize = true;
            this.lbCamera.BackColor = System.Drawing.Color.Transparent;
            this.lbCamera.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCamera.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbCamera.Location = new System.Drawing.Point(20, 203);
            this.lbCamera.Name = "lbCamera";
            this.lbCamera.Size = new System.Drawing.Size(65, 20);
            this.lbCamera.TabIndex = 9;
            this.lbCamera.Text = "摄像头：";
            // 
            // pbTop
            // 
            this.pbTop.BackColor = System.Drawing.Color.Transparent;
            this.pbTop.BackgroundImage = global::LanriLor.Properties.Resources.p_实心圆;
            this.pbTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbTop.Location = new System.Drawing.Point(91, 58);
            this.pbTop.Name = "pbTop";
            this.pbTop.Size = new System.Drawing.Size(22, 22);
            this.pbTop.TabIndex = 6;
            this.pbTop.TabStop = false;
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = System.Drawing.Color.Transparent;
            this.lbTitle.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbTitle.Location = new System.Drawing.Point(117, 58);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(42, 21);
            this.lbTitle.TabIndex = 5;
            this.lbTitle.Text = "拍照";
            // 
            // pbPhotograph
            // 
            this.pbPhotograph.BackColor = System.Drawing.Color.Gray;
            this.pbPhotograph.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbPhotograph.Location = new System.Drawing.Point(76, 81);
            this.pbPhotograph.Name = "pbPhotograph";
            this.pbPhotograph.Size = new System.Drawing.Size(640, 480);
            this.pbPhotograph.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbPhotograph.TabIndex = 6;
            this.pbPhotograph.TabStop = false;
            // 
            // pbPhotographBG
            // 
            this.pbPhotographBG.BackColor = System.Drawing.SystemColors.Control;
            this.pbPhotographBG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbPhotographBG.Location = new System.Drawing.Point(0, 0);
            this.pbPhotographBG.Name = "pbPhotographBG";
            this.pbPhotographBG.Size = new System.Drawing.Size(1045, 633);
            this.pbPhotographBG.TabIndex = 4;
            this.pbPhotographBG.TabStop = false;
            // 
            // Photograph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1045, 633);
            this.Controls.Add(this.plPhotograph);
            this.Controls.Add(this.lbPathText);
            this.Controls.Add(this.lbPath);
            this.Controls.Add(this.lbChangeCamera);
            this.Controls.Add(this.pbPhotograph);
            this.Controls.Add(this.pbPhotographBG);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "Photograph";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "拍照";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Photograph_FormClosing);
            this.SizeChanged += new System.EventHandler(this.frmMain_SizeChanged);
            this.plPhotograph.ResumeLayout(false);
            this.plPhotograph.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.yesChoose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noChoose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhotograph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhotographBG)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.PictureBox pbPhotographBG;
        private System.Windows.Forms.PictureBox pbPhotograph;
        private System.Windows.Forms.Label lbChangeCamera;
        private System.Windows.Forms.Label lbPathText;
        private System.Windows.Forms.Label lbPath;
        private System.Windows.Forms.Panel plPhotograph;
        private System.Windows.Forms.Panel plCameraPullDown;
        private System.Windows.Forms.Label lbCameraChoose;
        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.Button btnPhotograph;
        private System.Windows.Forms.Label lbCamera;
        private System.Windows.Forms.PictureBox pbTop;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Label lbEditChoose;
        private System.Windows.Forms.PictureBox noChoose;
        private System.Windows.Forms.Label lbYes;
        private System.Windows.Forms.PictureBox yesChoose;
        private System.Windows.Forms.Label lbNo;
        private System.Windows.Forms.Panel plResolutionPullDown;
        private System.Windows.Forms.Label lbResolutionChoose;
        private System.Windows.Forms.Label lbResolution;
    }
      
}
