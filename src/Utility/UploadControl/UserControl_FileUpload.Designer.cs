using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanriLor.Utility.UploadControl
{
    public class UserControl_FileUpload:UserControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_File_Speed;
        private System.Windows.Forms.Label label_File_size;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label_File_name;
        private System.Windows.Forms.PictureBox pictureBox1;
        public UserControl_FileUpload()
        {
            InitializeComponent();
        }
        private void UserControl_File_up_Load(object sender, EventArgs e)
        {

        }

        private Label label_Upload_Time;
        private Label label_file_location;

        private void linkLabel1_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Panel p = (Panel)this.Parent.Parent.Controls["panel_container"];
             p.Controls.Remove(this);
            if (p.Controls.Count>0)
            {
                for (int i = 0; i < p.Controls.Count; i++)
                {
                    p.Controls[i].Location = new Point(0, this.Height * i);
                }
            }
            
        }


        /// <summary> 
        /// 释放所有正在使用的资源。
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_FileUpload));
            this.label_File_Speed = new System.Windows.Forms.Label();
            this.label_File_size = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label_File_name = new System.Windows.Forms.Label();
            this.label_Upload_Time = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label_file_location = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label_File_Speed
            // 
            this.label_File_Speed.AutoSize = true;
            this.label_File_Speed.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_File_Speed.Location = new System.Drawing.Point(305, 42);
            this.label_File_Speed.Name = "label_File_Speed";
            this.label_File_Speed.Size = new System.Drawing.Size(16, 17);
            this.label_File_Speed.TabIndex = 12;
            this.label_File_Speed.Text = "  ";
            // 
            // label_File_size
            // 
            this.label_File_size.AutoSize = true;
            this.label_File_size.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_File_size.Location = new System.Drawing.Point(19, 42);
            this.label_File_size.Name = "label_File_size";
            this.label_File_size.Size = new System.Drawing.Size(20, 17);
            this.label_File_size.TabIndex = 11;
            this.label_File_size.Text = "   ";
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.Color.LightGray;
            this.progressBar1.ForeColor = System.Drawing.Color.Green;
            this.progressBar1.Location = new System.Drawing.Point(17, 26);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(419, 10);
            this.progressBar1.TabIndex = 10;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkLabel1.LinkColor = System.Drawing.Color.White;
            this.linkLabel1.Location = new System.Drawing.Point(970, 23);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(37, 20);
            this.linkLabel1.TabIndex = 9;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "删除";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked_1);
            // 
            // label_File_name
            // 
            this.label_File_name.AutoSize = true;
            this.label_File_name.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_File_name.Location = new System.Drawing.Point(44, 8);
            this.label_File_name.Name = "label_File_name";
            this.label_File_name.Size = new System.Drawing.Size(0, 17);
            this.label_File_name.TabIndex = 8;
            // 
            // label_Upload_Time
            // 
            this.label_Upload_Time.AutoSize = true;
            this.label_Upload_Time.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Upload_Time.ForeColor = System.Drawing.Color.White;
            this.label_Upload_Time.Location = new System.Drawing.Point(734, 23);
            this.label_Upload_Time.Name = "label_Upload_Time";
            this.label_Upload_Time.Size = new System.Drawing.Size(0, 20);
            this.label_Upload_Time.TabIndex = 14;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(17, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(31, 22);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // label_file_location
            // 
            this.label_file_location.AutoSize = true;
            this.label_file_location.Location = new System.Drawing.Point(445, 5);
            this.label_file_location.Name = "label_file_location";
            this.label_file_location.Size = new System.Drawing.Size(0, 12);
            this.label_file_location.TabIndex = 15;
            this.label_file_location.Visible = false;
            // 
            // UserControl_FileUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.Controls.Add(this.label_file_location);
            this.Controls.Add(this.label_Upload_Time);
            this.Controls.Add(this.label_File_Speed);
            this.Controls.Add(this.label_File_size);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label_File_name);
            this.Controls.Add(this.pictureBox1);
            this.Name = "UserControl_FileUpload";
            this.Size = new System.Drawing.Size(1042, 70);
            this.Load += new System.EventHandler(this.UserControl_File_up_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
