namespace LanriLor.UI.TrainingInstitute
{
    partial class FrmSubmitHomework
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.openFile = new System.Windows.Forms.OpenFileDialog();
            this.lbHomeworkType = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lbTeacher = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbCourse = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbGroup = new System.Windows.Forms.ListBox();
            this.dgUpload = new System.Windows.Forms.DataGridView();
            this.tbHomeworkName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnOperator = new System.Windows.Forms.Button();
            this.btnYes = new System.Windows.Forms.Button();
            this.bsUpload = new System.Windows.Forms.BindingSource(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.lbStudent = new System.Windows.Forms.ListBox();
            this.btnStudent = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgUpload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsUpload)).BeginInit();
            this.SuspendLayout();
            // 
            // openFile
            // 
            this.openFile.Filter = "jpg,png,bmp,gif,tif|*.jpg;*.png;*.gif;*.bmp";
            this.openFile.Title = "aaaa";
            // 
            // lbHomeworkType
            // 
            this.lbHomeworkType.FormattingEnabled = true;
            this.lbHomeworkType.ItemHeight = 12;
            this.lbHomeworkType.Items.AddRange(new object[] {
            "图片",
            "视频"});
            this.lbHomeworkType.Location = new System.Drawing.Point(614, 38);
            this.lbHomeworkType.Name = "lbHomeworkType";
            this.lbHomeworkType.Size = new System.Drawing.Size(120, 88);
            this.lbHomeworkType.TabIndex = 30;
            this.lbHomeworkType.SelectedIndexChanged += new System.EventHandler(this.lbHomeworkType_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(612, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 29;
            this.label4.Text = "选择作业类型";
            // 
            // lbTeacher
            // 
            this.lbTeacher.FormattingEnabled = true;
            this.lbTeacher.ItemHeight = 12;
            this.lbTeacher.Location = new System.Drawing.Point(456, 38);
            this.lbTeacher.Name = "lbTeacher";
            this.lbTeacher.Size = new System.Drawing.Size(120, 88);
            this.lbTeacher.TabIndex = 28;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(454, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 27;
            this.label3.Text = "选择辅导老师";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(322, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 26;
            this.label2.Text = "选择课程";
            // 
            // lbCourse
            // 
            this.lbCourse.FormattingEnabled = true;
            this.lbCourse.ItemHeight = 12;
            this.lbCourse.Location = new System.Drawing.Point(324, 38);
            this.lbCourse.Name = "lbCourse";
            this.lbCourse.Size = new System.Drawing.Size(120, 88);
            this.lbCourse.TabIndex = 25;
            this.lbCourse.SelectedIndexChanged += new System.EventHandler(this.lbCourse_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 24;
            this.label1.Text = "选择组别";
            // 
            // lbGroup
            // 
            this.lbGroup.FormattingEnabled = true;
            this.lbGroup.ItemHeight = 12;
            this.lbGroup.Location = new System.Drawing.Point(24, 38);
            this.lbGroup.Name = "lbGroup";
            this.lbGroup.Size = new System.Drawing.Size(120, 88);
            this.lbGroup.TabIndex = 23;
            this.lbGroup.SelectedIndexChanged += new System.EventHandler(this.lbGroup_SelectedIndexChanged);
            // 
            // dgUpload
            // 
            this.dgUpload.AllowUserToAddRows = false;
            this.dgUpload.AllowUserToDeleteRows = false;
            this.dgUpload.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgUpload.Location = new System.Drawing.Point(26, 144);
            this.dgUpload.MultiSelect = false;
            this.dgUpload.Name = "dgUpload";
            this.dgUpload.RowTemplate.Height = 23;
            this.dgUpload.Size = new System.Drawing.Size(731, 213);
            this.dgUpload.TabIndex = 41;
            // 
            // tbHomeworkName
            // 
            this.tbHomeworkName.Location = new System.Drawing.Point(95, 368);
            this.tbHomeworkName.Name = "tbHomeworkName";
            this.tbHomeworkName.Size = new System.Drawing.Size(382, 21);
            this.tbHomeworkName.TabIndex = 40;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 368);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 39;
            this.label5.Text = "作业名称：";
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(369, 403);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 38;
            this.btnDelete.Text = "删除作业";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(171, 403);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 37;
            this.btnOpen.Text = "添加作业";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnOperator
            // 
            this.btnOperator.Location = new System.Drawing.Point(487, 403);
            this.btnOperator.Name = "btnOperator";
            this.btnOperator.Size = new System.Drawing.Size(75, 23);
            this.btnOperator.TabIndex = 36;
            this.btnOperator.Text = "button1";
            this.btnOperator.UseVisualStyleBackColor = true;
            this.btnOperator.Click += new System.EventHandler(this.btnOperator_Click);
            // 
            // btnYes
            // 
            this.btnYes.Location = new System.Drawing.Point(578, 403);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(75, 23);
            this.btnYes.TabIndex = 34;
            this.btnYes.Text = "确定";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(157, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 12);
            this.label6.TabIndex = 42;
            this.label6.Text = "要交作业的学生";
            // 
            // lbStudent
            // 
            this.lbStudent.FormattingEnabled = true;
            this.lbStudent.ItemHeight = 12;
            this.lbStudent.Location = new System.Drawing.Point(159, 38);
            this.lbStudent.Name = "lbStudent";
            this.lbStudent.Size = new System.Drawing.Size(120, 88);
            this.lbStudent.TabIndex = 43;
            // 
            // btnStudent
            // 
            this.btnStudent.Location = new System.Drawing.Point(270, 403);
            this.btnStudent.Name = "btnStudent";
            this.btnStudent.Size = new System.Drawing.Size(75, 23);
            this.btnStudent.TabIndex = 44;
            this.btnStudent.Text = "设置姓名";
            this.btnStudent.UseVisualStyleBackColor = true;
            this.btnStudent.Click += new System.EventHandler(this.btnStudent_Click);
            // 
            // FrmSubmitHomework
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(864, 492);
            this.Controls.Add(this.btnStudent);
            this.Controls.Add(this.lbStudent);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.dgUpload);
            this.Controls.Add(this.tbHomeworkName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnOperator);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.lbHomeworkType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbTeacher);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbCourse);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbGroup);
            this.Name = "FrmSubmitHomework";
            ((System.ComponentModel.ISupportInitialize)(this.dgUpload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsUpload)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.OpenFileDialog openFile;
        private System.Windows.Forms.BindingSource bsUpload;
        private System.Windows.Forms.ListBox lbHomeworkType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox lbTeacher;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox lbCourse;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbGroup;
        private System.Windows.Forms.DataGridView dgUpload;
        private System.Windows.Forms.TextBox tbHomeworkName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnOperator;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ListBox lbStudent;
        private System.Windows.Forms.Button btnStudent;
    }
}
