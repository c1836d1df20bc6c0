/*
 * Lets the user pick a video quality from the list that ConfigUtility supplies. One radio button
 * is built for each list item, and the button matching the quality passed in starts checked.
 * Confirming copies the checked button's value into _chooseVideoQuality. Cancelling leaves that
 * field at its opening value, so GetChooseVideoQuality can be read after either result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Utility;
using LanriLor.WebReference;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 选择视频质量：列出 ConfigUtility 的五种视频质量，确定返回 OK
    /// </summary>
    public class FrmChooseVideoQuality : Form
    {
        private IContainer components;

        private Label lbTitle;

        private Button btnYes;

        private Button btnNo;

        private List<RadioButton> _qualityButtonList = new List<RadioButton>();

        private VideoQuality _chooseVideoQuality;

        /// <summary>
        /// 当前的视频质量预先选中
        /// </summary>
        public FrmChooseVideoQuality(VideoQuality videoQuality)
        {
            this.InitializeComponent();
            this._chooseVideoQuality = videoQuality;
            this.CreateQualityButtons();
        }

        /// <summary>
        /// 选中的视频质量（取消时为打开时的视频质量）
        /// </summary>
        public VideoQuality GetChooseVideoQuality()
        {
            return this._chooseVideoQuality;
        }

        private void CreateQualityButtons()
        {
            ComboBoxItem[] items = ConfigUtility.GetVideoQualitySetList();
            for (int i = 0; i < items.Length; i++)
            {
                RadioButton rb = new RadioButton();
                rb.AutoSize = true;
                rb.BackColor = Color.Transparent;
                rb.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
                rb.ForeColor = Color.White;
                // Rows are 32 pixels apart starting at y 50, so item 0 sits at 50 and item 4 at
                // 178, above the buttons at 225.
                rb.Location = new Point(40, 50 + i * 32);
                rb.Name = "rbQuality" + i;
                rb.TabIndex = i;
                // btnYes_Click unboxes Tag with (int), which requires the stored value to be a
                // boxed int.
                rb.Tag = items[i].Value;
                rb.Text = items[i].Text;
                // If no item matches the quality passed in, no button starts checked.
                rb.Checked = items[i].Value == (int)this._chooseVideoQuality;
                this._qualityButtonList.Add(rb);
                // The buttons are added straight to the form, so they share one group and checking
                // one clears the others.
                this.Controls.Add(rb);
            }
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            foreach (RadioButton rb in this._qualityButtonList)
            {
                if (rb.Checked)
                {
                    this._chooseVideoQuality = (VideoQuality)(int)rb.Tag;
                    this.DialogResult = DialogResult.OK;
                    return;
                }
            }
            // This is reached only when no button is checked, and the dialog stays open.
            MessageBox.Show("请选择视频质量");
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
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
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.SuspendLayout();
            // lbTitle
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = Color.Transparent;
            this.lbTitle.Font = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.lbTitle.ForeColor = Color.White;
            this.lbTitle.Location = new Point(20, 15);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new Size(106, 21);
            this.lbTitle.TabIndex = 10;
            this.lbTitle.Text = "选择视频质量";
            // btnYes
            this.btnYes.BackColor = Color.FromArgb(44, 156, 218);
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatStyle = FlatStyle.Flat;
            this.btnYes.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnYes.ForeColor = Color.White;
            this.btnYes.Location = new Point(155, 225);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(125, 30);
            this.btnYes.TabIndex = 11;
            this.btnYes.Text = "确定";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // btnNo
            this.btnNo.BackColor = Color.FromArgb(90, 92, 100);
            this.btnNo.FlatAppearance.BorderSize = 0;
            this.btnNo.FlatStyle = FlatStyle.Flat;
            this.btnNo.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnNo.ForeColor = Color.White;
            this.btnNo.Location = new Point(20, 225);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(125, 30);
            this.btnNo.TabIndex = 12;
            this.btnNo.Text = "取消";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // FrmChooseVideoQuality
            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnNo;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.ClientSize = new Size(300, 270);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmChooseVideoQuality";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选择视频质量";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
