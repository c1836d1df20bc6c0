/*
 * Shows the teacher's video settings dialog and turns its control state into a
 * ConfigUtility.ConfigData. The constructor reads the saved config once, fills both camera boxes
 * from the same camera list through FrmSetCameras, loads the quality list from ConfigUtility, then
 * restores the three display check boxes. GetSetupResult rebuilds a config from the controls each
 * time it is called, and btnYes_Click writes that result before closing with OK.
 * InitializeComponent builds the controls with three small factory methods, and the constructor
 * must run it before touching any control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Properties;
using LanriLor.Utility;
using LanriLor.WebReference;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 视频设置（教师端）：摄像头、视频质量与课堂显示的页面，确定后保存到 Config.ini。
    /// </summary>
    public class FrmSetVideo : Form
    {
        private IContainer components;

        private Label lbTitle;

        private Label lbHeadCameras;

        private ComboBox cbHeadCameras;

        private Label lbDeskCameras;

        private ComboBox cbDeskCameras;

        private Label lbVideoQuality;

        private ComboBox cbVideoQuality;

        private CheckBox cbDisplayLeft;

        private CheckBox cbDisplayRight;

        private CheckBox cbDisplayButtom;

        private Button btnYes;

        private Button btnNo;

        /// <summary>
        /// camerasList 为本机摄像头；初始值取自已保存的设置
        /// </summary>
        public FrmSetVideo(string[] camerasList)
        {
            this.InitializeComponent();
            ConfigUtility.ConfigData configData = ConfigUtility.ReadConfigData();
            FrmSetCameras.SetCamerasList(this.cbHeadCameras, camerasList, configData.HeadCameras, 0);
            FrmSetCameras.SetCamerasList(this.cbDeskCameras, camerasList, configData.DeskCameras, 1);
            this.cbVideoQuality.Items.AddRange(ConfigUtility.GetVideoQualitySetList());
            // Selects the item whose int Value equals the saved quality; with no match the
            // selection stays at -1, which the next step handles.
            foreach (ComboBoxItem item in this.cbVideoQuality.Items)
            {
                if (item.Value == (int)configData.VideoQuality)
                {
                    this.cbVideoQuality.SelectedItem = item;
                }
            }
            // Falling back to the first entry keeps SelectedItem set, which GetSetupResult casts
            // without a null check.
            if (this.cbVideoQuality.SelectedIndex < 0)
            {
                this.cbVideoQuality.SelectedIndex = 0;
            }
            this.cbDisplayLeft.Checked = configData.DisplayLeft;
            this.cbDisplayRight.Checked = configData.DisplayRight;
            this.cbDisplayButtom.Checked = configData.DisplayButtom;
        }

        /// <summary>
        /// 当前的设置：摄像头、视频质量对应的分辨率/帧率/码率、显示页面（取消时也可读取）
        /// </summary>
        public ConfigUtility.ConfigData GetSetupResult()
        {
            VideoQuality videoQuality = (VideoQuality)((ComboBoxItem)this.cbVideoQuality.SelectedItem).Value;
            // Starts from the config GetVideoSetByQuality returns for that quality; the lines
            // below overwrite only the camera and display fields, so every other field is whatever
            // that call supplies.
            ConfigUtility.ConfigData configData = ConfigUtility.GetVideoSetByQuality(videoQuality);
            configData.HeadCameras = FrmSetCameras.GetCameras(this.cbHeadCameras);
            configData.DeskCameras = FrmSetCameras.GetCameras(this.cbDeskCameras);
            // Availability follows the camera string: an empty string from GetCameras marks that
            // camera unavailable.
            configData.HeadCamerasAvailable = configData.HeadCameras != string.Empty;
            configData.DeskCamerasAvailable = configData.DeskCameras != string.Empty;
            configData.DisplayLeft = this.cbDisplayLeft.Checked;
            configData.DisplayRight = this.cbDisplayRight.Checked;
            configData.DisplayButtom = this.cbDisplayButtom.Checked;
            return configData;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            try
            {
                // Writing comes before DialogResult is set, so a failed write shows its message
                // and leaves the dialog open to retry.
                ConfigUtility.WriteConfigData(this.GetSetupResult());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            // Nothing is written, so the saved config keeps its previous values.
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

        private static Label CreateLabel(string name, string text, int top)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            label.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            label.ForeColor = Color.White;
            label.Location = new Point(20, top);
            label.Name = name;
            label.Text = text;
            return label;
        }

        private static ComboBox CreateComboBox(string name, int top)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            // Each box is raised 3 pixels against the label at the same top, e.g. top 58 puts the
            // box at y 55 beside a label at y 58.
            comboBox.Location = new Point(120, top - 3);
            comboBox.Name = name;
            comboBox.Size = new Size(240, 28);
            return comboBox;
        }

        private static CheckBox CreateCheckBox(string name, string text, int top)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.AutoSize = true;
            checkBox.BackColor = Color.Transparent;
            checkBox.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            checkBox.ForeColor = Color.White;
            checkBox.Location = new Point(120, top);
            checkBox.Name = name;
            checkBox.Text = text;
            return checkBox;
        }

        /// <summary>
        /// Combo rows sit 40 pixels apart (58, 98, 138) and check boxes 28 apart (175, 203, 231),
        /// all above the buttons at y 275 in the 380 by 325 client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lbTitle = CreateLabel("lbTitle", "视频设置", 15);
            this.lbTitle.Font = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.lbHeadCameras = CreateLabel("lbHeadCameras", "头像摄像头：", 58);
            this.cbHeadCameras = CreateComboBox("cbHeadCameras", 58);
            this.lbDeskCameras = CreateLabel("lbDeskCameras", "桌面摄像头：", 98);
            this.cbDeskCameras = CreateComboBox("cbDeskCameras", 98);
            this.lbVideoQuality = CreateLabel("lbVideoQuality", "视频质量：", 138);
            this.cbVideoQuality = CreateComboBox("cbVideoQuality", 138);
            this.cbDisplayLeft = CreateCheckBox("cbDisplayLeft", "显示学生监控页面", 175);
            this.cbDisplayRight = CreateCheckBox("cbDisplayRight", "显示笔记页面", 203);
            this.cbDisplayButtom = CreateCheckBox("cbDisplayButtom", "显示答题卡", 231);
            // btnYes
            this.btnYes = new Button();
            this.btnYes.BackColor = Color.FromArgb(63, 65, 72);
            this.btnYes.BackgroundImage = Resources.Common_Confirm;
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatStyle = FlatStyle.Flat;
            this.btnYes.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnYes.ForeColor = Color.White;
            this.btnYes.Location = new Point(235, 275);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(125, 30);
            this.btnYes.Text = "确定";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // btnNo
            this.btnNo = new Button();
            this.btnNo.BackColor = Color.FromArgb(63, 65, 72);
            this.btnNo.BackgroundImage = Resources.Common_Cancel;
            this.btnNo.FlatAppearance.BorderSize = 0;
            this.btnNo.FlatStyle = FlatStyle.Flat;
            this.btnNo.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnNo.ForeColor = Color.White;
            this.btnNo.Location = new Point(100, 275);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(125, 30);
            this.btnNo.Text = "取消";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // FrmSetVideo
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.ClientSize = new Size(380, 325);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.cbDisplayButtom);
            this.Controls.Add(this.cbDisplayRight);
            this.Controls.Add(this.cbDisplayLeft);
            this.Controls.Add(this.cbVideoQuality);
            this.Controls.Add(this.lbVideoQuality);
            this.Controls.Add(this.cbDeskCameras);
            this.Controls.Add(this.lbDeskCameras);
            this.Controls.Add(this.cbHeadCameras);
            this.Controls.Add(this.lbHeadCameras);
            this.Controls.Add(this.lbTitle);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmSetVideo";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "视频设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
