namespace LanriLor.UI.Teacher
{
    partial class FrmCorrectHomework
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
            this.components = new System.ComponentModel.Container();
            this.bsHomework = new System.Windows.Forms.BindingSource(this.components);
            this.dgHomework = new System.Windows.Forms.DataGridView();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnYes = new System.Windows.Forms.Button();
            this.openFile = new System.Windows.Forms.OpenFileDialog();
            this.btnOperator = new System.Windows.Forms.Button();
            this.lbHomeworkType = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.bsHomework)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgHomework)).BeginInit();
            this.SuspendLayout();
            // 
            // dgHomework
            // 
            this.dgHomework.AllowUserToAddRows = false;
            this.dgHomework.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgHomework.Location = new System.Drawing.Point(12, 12);
            this.dgHomework.MultiSelect = false;
            this.dgHomework.Name = "dgHomework";
            this.dgHomework.ReadOnly = true;
            this.dgHomework.RowTemplate.Height = 23;
            this.dgHomework.Size = new System.Drawing.Size(659, 393);
            this.dgHomework.TabIndex = 1;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(701, 176);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 39;
            this.btnOpen.Text = "设置结果";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnYes
            // 
            this.btnYes.Location = new System.Drawing.Point(701, 322);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(75, 23);
            this.btnYes.TabIndex = 38;
            this.btnYes.Text = "确定";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // openFile
            // 
            this.openFile.Filter = "jpg,png,bmp,gif,tif|*.jpg;*.png;*.gif;*.bmp";
            this.openFile.Title = "aaaa";
            // 
            // btnOperator
            // 
            this.btnOperator.Location = new System.Drawing.Point(701, 276);
            this.btnOperator.Name = "btnOperator";
            this.btnOperator.Size = new System.Drawing.Size(75, 23);
            this.btnOperator.TabIndex = 40;
            this.btnOperator.Text = "button1";
            this.btnOperator.UseVisualStyleBackColor = true;
            // 
            // lbHomeworkType
            // 
            this.lbHomeworkType.FormattingEnabled = true;
            this.lbHomeworkType.ItemHeight = 12;
            this.lbHomeworkType.Items.AddRange(new object[] {
            "图片",
            "视频"});
            this.lbHomeworkType.Location = new System.Drawing.Point(689, 34);
            this.lbHomeworkType.Name = "lbHomeworkType";
            this.lbHomeworkType.Size = new System.Drawing.Size(120, 88);
            this.lbHomeworkType.TabIndex = 42;
            this.lbHomeworkType.SelectedIndexChanged += new System.EventHandler(this.lbHomeworkType_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(687, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 12);
            this.label4.TabIndex = 41;
            this.label4.Text = "选择批改结果类型";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(701, 368);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 43;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmCorrectHomework
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(831, 449);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lbHomeworkType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnOperator);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.dgHomework);
            this.Name = "FrmCorrectHomework";
            ((System.ComponentModel.ISupportInitialize)(this.bsHomework)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgHomework)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.BindingSource bsHomework;
        private System.Windows.Forms.DataGridView dgHomework;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.OpenFileDialog openFile;
        private System.Windows.Forms.Button btnOperator;
        private System.Windows.Forms.ListBox lbHomeworkType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnCancel;
    }
}
