namespace LanriLor.UI.TrainingInstitute
{
    partial class FrmMain
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.plForm = new System.Windows.Forms.Panel();
            this.btnManageStudent = new System.Windows.Forms.Button();
            this.btnManageGroup = new System.Windows.Forms.Button();
            this.btnSubmitHomework = new System.Windows.Forms.Button();
            this.btnHomeworkResult = new System.Windows.Forms.Button();
            this.pbBase = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbBase)).BeginInit();
            this.SuspendLayout();
            // 
            // plForm
            // 
            this.plForm.BackColor = System.Drawing.Color.Transparent;
            this.plForm.Location = new System.Drawing.Point(180, 0);
            this.plForm.Name = "plForm";
            this.plForm.Size = new System.Drawing.Size(800, 550);
            this.plForm.TabIndex = 6;
            // 
            // btnManageStudent
            // 
            this.btnManageStudent.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnManageStudent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnManageStudent.FlatAppearance.BorderSize = 0;
            this.btnManageStudent.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(22, 23, 25);
            this.btnManageStudent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnManageStudent.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnManageStudent.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnManageStudent.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnManageStudent.Location = new System.Drawing.Point(11, 135);
            this.btnManageStudent.Name = "btnManageStudent";
            this.btnManageStudent.Size = new System.Drawing.Size(151, 50);
            this.btnManageStudent.TabIndex = 184;
            this.btnManageStudent.Text = "学生管理";
            this.btnManageStudent.UseVisualStyleBackColor = false;
            this.btnManageStudent.Click += new System.EventHandler(this.btnManageStudent_Click);
            // 
            // btnManageGroup
            // 
            this.btnManageGroup.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnManageGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnManageGroup.FlatAppearance.BorderSize = 0;
            this.btnManageGroup.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(22, 23, 25);
            this.btnManageGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnManageGroup.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnManageGroup.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnManageGroup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnManageGroup.Location = new System.Drawing.Point(12, 220);
            this.btnManageGroup.Name = "btnManageGroup";
            this.btnManageGroup.Size = new System.Drawing.Size(151, 50);
            this.btnManageGroup.TabIndex = 185;
            this.btnManageGroup.Text = "组别管理";
            this.btnManageGroup.UseVisualStyleBackColor = false;
            this.btnManageGroup.Click += new System.EventHandler(this.btnManageGroup_Click);
            // 
            // btnSubmitHomework
            // 
            this.btnSubmitHomework.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnSubmitHomework.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSubmitHomework.FlatAppearance.BorderSize = 0;
            this.btnSubmitHomework.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(22, 23, 25);
            this.btnSubmitHomework.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSubmitHomework.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnSubmitHomework.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnSubmitHomework.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSubmitHomework.Location = new System.Drawing.Point(12, 304);
            this.btnSubmitHomework.Name = "btnSubmitHomework";
            this.btnSubmitHomework.Size = new System.Drawing.Size(151, 50);
            this.btnSubmitHomework.TabIndex = 186;
            this.btnSubmitHomework.Text = "提交作业";
            this.btnSubmitHomework.UseVisualStyleBackColor = false;
            this.btnSubmitHomework.Click += new System.EventHandler(this.btnSubmitHomework_Click);
            // 
            // btnHomeworkResult
            // 
            this.btnHomeworkResult.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnHomeworkResult.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnHomeworkResult.FlatAppearance.BorderSize = 0;
            this.btnHomeworkResult.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(22, 23, 25);
            this.btnHomeworkResult.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHomeworkResult.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnHomeworkResult.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnHomeworkResult.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHomeworkResult.Location = new System.Drawing.Point(11, 387);
            this.btnHomeworkResult.Name = "btnHomeworkResult";
            this.btnHomeworkResult.Size = new System.Drawing.Size(151, 50);
            this.btnHomeworkResult.TabIndex = 187;
            this.btnHomeworkResult.Text = "作业批改结果";
            this.btnHomeworkResult.UseVisualStyleBackColor = false;
            this.btnHomeworkResult.Click += new System.EventHandler(this.btnHomeworkResult_Click);
            // 
            // pbBase
            // 
            this.pbBase.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.pbBase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbBase.BackgroundImage")));
            this.pbBase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbBase.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pbBase.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.pbBase.Image = global::LanriLor.Properties.Resources.Main_Personal;
            this.pbBase.Location = new System.Drawing.Point(11, 12);
            this.pbBase.Name = "pbBase";
            this.pbBase.Size = new System.Drawing.Size(85, 86);
            this.pbBase.TabIndex = 8;
            this.pbBase.TabStop = false;
            this.pbBase.Click += new System.EventHandler(this.pbBase_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 562);
            this.Controls.Add(this.btnHomeworkResult);
            this.Controls.Add(this.btnSubmitHomework);
            this.Controls.Add(this.btnManageGroup);
            this.Controls.Add(this.btnManageStudent);
            this.Controls.Add(this.pbBase);
            this.Controls.Add(this.plForm);
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.pbBase)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel plForm;
        private System.Windows.Forms.PictureBox pbBase;
        private System.Windows.Forms.Button btnManageStudent;
        private System.Windows.Forms.Button btnManageGroup;
        private System.Windows.Forms.Button btnSubmitHomework;
        private System.Windows.Forms.Button btnHomeworkResult;
    }
}
