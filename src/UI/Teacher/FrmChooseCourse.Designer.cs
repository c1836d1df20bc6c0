namespace LanriLor.UI.Teacher
{
    partial class FrmChooseCourse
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

        private void InitializeComponent()
        {
            this.btnYes = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pbGradeOneLine = new System.Windows.Forms.PictureBox();
            this.pnlGrade = new System.Windows.Forms.Panel();
            this.pbGradeTwoLine = new System.Windows.Forms.PictureBox();
            this.pnlCourse = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbGradeOneLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGradeTwoLine)).BeginInit();
            this.SuspendLayout();
            // 
            // btnYes
            // 
            this.btnYes.BackgroundImage = global::LanriLor.Properties.Resources.BaseData_SaveBox;
            this.btnYes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYes.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnYes.ForeColor = System.Drawing.Color.White;
            this.btnYes.Location = new System.Drawing.Point(462, 11);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(68, 28);
            this.btnYes.TabIndex = 6;
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnYes);
            this.panel1.Location = new System.Drawing.Point(0, 171);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(550, 45);
            this.panel1.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.BackgroundImage = global::LanriLor.Properties.Resources.BaseData_CancelBox;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnCancel.Location = new System.Drawing.Point(20, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 28);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pbGradeOneLine
            // 
            this.pbGradeOneLine.Image = global::LanriLor.Properties.Resources.Common_Line;
            this.pbGradeOneLine.Location = new System.Drawing.Point(0, 42);
            this.pbGradeOneLine.Name = "pbGradeOneLine";
            this.pbGradeOneLine.Size = new System.Drawing.Size(75, 2);
            this.pbGradeOneLine.TabIndex = 8;
            this.pbGradeOneLine.TabStop = false;
            // 
            // pnlGrade
            // 
            this.pnlGrade.BackColor = System.Drawing.Color.FromArgb(58, 58, 58);
            this.pnlGrade.Location = new System.Drawing.Point(75, 0);
            this.pnlGrade.Name = "pnlGrade";
            this.pnlGrade.Size = new System.Drawing.Size(475, 42);
            this.pnlGrade.TabIndex = 9;
            // 
            // pbGradeTwoLine
            // 
            this.pbGradeTwoLine.Image = global::LanriLor.Properties.Resources.Common_Line;
            this.pbGradeTwoLine.Location = new System.Drawing.Point(199, 42);
            this.pbGradeTwoLine.Name = "pbGradeTwoLine";
            this.pbGradeTwoLine.Size = new System.Drawing.Size(75, 2);
            this.pbGradeTwoLine.TabIndex = 10;
            this.pbGradeTwoLine.TabStop = false;
            // 
            // pnlCourse
            // 
            this.pnlCourse.BackColor = System.Drawing.Color.FromArgb(58, 58, 58);
            this.pnlCourse.Location = new System.Drawing.Point(75, 44);
            this.pnlCourse.Name = "pnlCourse";
            this.pnlCourse.Size = new System.Drawing.Size(475, 126);
            this.pnlCourse.TabIndex = 11;
            // 
            // FrmChooseCourse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(35, 36, 38);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(550, 216);
            this.Controls.Add(this.pnlCourse);
            this.Controls.Add(this.pbGradeTwoLine);
            this.Controls.Add(this.pnlGrade);
            this.Controls.Add(this.pbGradeOneLine);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmChooseCourse";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbGradeOneLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGradeTwoLine)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.PictureBox pbGradeOneLine;
        private System.Windows.Forms.Panel pnlGrade;
        private System.Windows.Forms.PictureBox pbGradeTwoLine;
        private System.Windows.Forms.Panel pnlCourse;
    }
}
