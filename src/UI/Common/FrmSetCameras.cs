/*
 * Lets the user choose a head camera and a desk camera from the local camera names and saves the
 * choice to the config file. Both combo boxes start with a "无" entry at index 0, so index 0 means
 * no camera and the real cameras begin at index 1. SetCamerasList and GetCameras rely on that
 * layout and are also reachable from other internal code. On confirm, only the four camera fields
 * of the config loaded at construction are changed before it is written back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Properties;
using LanriLor.Utility;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 摄像头设置：选择头像摄像头与桌面摄像头，确定后保存到 Config.ini。
    /// </summary>
    public class FrmSetCameras : Form
    {
        /// <summary>
        /// 不使用摄像头时的选项
        /// </summary>
        private const string NO_CAMERAS = "无";

        /// <summary>
        /// The config snapshot from construction; its non-camera settings are written back
        /// unchanged on confirm.
        /// </summary>
        private ConfigUtility.ConfigData _configData;

        private IContainer components;

        private Label lbTitle;

        private Label lbHeadCameras;

        private ComboBox cbHeadCameras;

        private Label lbDeskCameras;

        private ComboBox cbDeskCameras;

        private Button btnYes;

        private Button btnNo;

        /// <summary>
        /// 自行枚举摄像头，读取已保存的设置（系统设置中使用）
        /// </summary>
        public FrmSetCameras()
            : this(ZalreVia.EnumerateCameras(), ConfigUtility.ReadConfigData())
        {
        }

        /// <summary>
        /// camerasList 为本机摄像头，configData 为当前设置
        /// </summary>
        public FrmSetCameras(string[] camerasList, ConfigUtility.ConfigData configData)
        {
            this.InitializeComponent();
            this._configData = configData;
            // The default index 0 gives the head camera the first device and 1 gives the desk
            // camera the second.
            SetCamerasList(this.cbHeadCameras, camerasList, configData.HeadCameras, 0);
            SetCamerasList(this.cbDeskCameras, camerasList, configData.DeskCameras, 1);
        }

        /// <summary>
        /// 填充摄像头列表；已保存的摄像头不在列表中时，按 defaultIndex 选默认摄像头
        /// </summary>
        internal static void SetCamerasList(ComboBox comboBox, string[] camerasList, string current, int defaultIndex)
        {
            comboBox.Items.Clear();
            comboBox.Items.Add(NO_CAMERAS);
            if (camerasList != null)
            {
                foreach (string cameras in camerasList)
                {
                    comboBox.Items.Add(cameras);
                }
            }
            // A saved name that is missing, empty or equal to "无" gives an index below 1 and falls
            // through to the default.
            int index = string.IsNullOrEmpty(current) ? -1 : comboBox.Items.IndexOf(current);
            if (index < 1)
            {
                // 只有一个摄像头时头像、桌面都默认使用它
                int count = comboBox.Items.Count - 1;
                // count is the number of real cameras. With none, "无" is chosen. With one camera,
                // both defaults clamp to index 1, the same device. With three cameras, head gets
                // index 1 and desk gets index 2.
                index = count == 0 ? 0 : Math.Min(defaultIndex, count - 1) + 1;
            }
            comboBox.SelectedIndex = index;
        }

        /// <summary>
        /// 选中的摄像头名称，选“无”时为空
        /// </summary>
        internal static string GetCameras(ComboBox comboBox)
        {
            // Covers both the "无" entry and no selection (-1).
            if (comboBox.SelectedIndex <= 0)
            {
                return string.Empty;
            }
            return comboBox.SelectedItem.ToString();
        }

        /// <summary>
        /// 当前选择的摄像头（取消时也可读取）
        /// </summary>
        public ConfigUtility.CamerasData GetCamerasSet()
        {
            ConfigUtility.CamerasData camerasData;
            camerasData.HeadCameras = GetCameras(this.cbHeadCameras);
            camerasData.DeskCameras = GetCameras(this.cbDeskCameras);
            // Each availability flag is simply whether that camera name is non-empty.
            camerasData.HeadCamerasAvailable = camerasData.HeadCameras != string.Empty;
            camerasData.DeskCamerasAvailable = camerasData.DeskCameras != string.Empty;
            return camerasData;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            ConfigUtility.CamerasData camerasData = this.GetCamerasSet();
            // 视频质量与显示设置保持原值
            this._configData.HeadCameras = camerasData.HeadCameras;
            this._configData.DeskCameras = camerasData.DeskCameras;
            this._configData.HeadCamerasAvailable = camerasData.HeadCamerasAvailable;
            this._configData.DeskCamerasAvailable = camerasData.DeskCamerasAvailable;
            try
            {
                // If writing fails, the error is shown and the dialog stays open, so the user can
                // retry or cancel.
                ConfigUtility.WriteConfigData(this._configData);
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

        /// <summary>
        /// DropDownList style restricts the choice to the listed entries, which keeps the index-0
        /// "无" convention in GetCameras valid.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbTitle = new Label();
            this.lbHeadCameras = new Label();
            this.cbHeadCameras = new ComboBox();
            this.lbDeskCameras = new Label();
            this.cbDeskCameras = new ComboBox();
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
            this.lbTitle.Size = new Size(90, 22);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "摄像头设置";
            // lbHeadCameras
            this.lbHeadCameras.AutoSize = true;
            this.lbHeadCameras.BackColor = Color.Transparent;
            this.lbHeadCameras.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbHeadCameras.ForeColor = Color.White;
            this.lbHeadCameras.Location = new Point(20, 58);
            this.lbHeadCameras.Name = "lbHeadCameras";
            this.lbHeadCameras.Size = new Size(93, 20);
            this.lbHeadCameras.TabIndex = 1;
            this.lbHeadCameras.Text = "头像摄像头：";
            // cbHeadCameras
            this.cbHeadCameras.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbHeadCameras.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.cbHeadCameras.Location = new Point(120, 55);
            this.cbHeadCameras.Name = "cbHeadCameras";
            this.cbHeadCameras.Size = new Size(240, 28);
            this.cbHeadCameras.TabIndex = 2;
            // lbDeskCameras
            this.lbDeskCameras.AutoSize = true;
            this.lbDeskCameras.BackColor = Color.Transparent;
            this.lbDeskCameras.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbDeskCameras.ForeColor = Color.White;
            this.lbDeskCameras.Location = new Point(20, 98);
            this.lbDeskCameras.Name = "lbDeskCameras";
            this.lbDeskCameras.Size = new Size(93, 20);
            this.lbDeskCameras.TabIndex = 3;
            this.lbDeskCameras.Text = "桌面摄像头：";
            // cbDeskCameras
            this.cbDeskCameras.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDeskCameras.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.cbDeskCameras.Location = new Point(120, 95);
            this.cbDeskCameras.Name = "cbDeskCameras";
            this.cbDeskCameras.Size = new Size(240, 28);
            this.cbDeskCameras.TabIndex = 4;
            // btnYes
            this.btnYes.BackColor = Color.FromArgb(63, 65, 72);
            this.btnYes.BackgroundImage = Resources.Common_Confirm;
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatStyle = FlatStyle.Flat;
            this.btnYes.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnYes.ForeColor = Color.White;
            this.btnYes.Location = new Point(235, 145);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(125, 30);
            this.btnYes.TabIndex = 5;
            this.btnYes.Text = "确定";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // btnNo
            this.btnNo.BackColor = Color.FromArgb(63, 65, 72);
            this.btnNo.BackgroundImage = Resources.Common_Cancel;
            this.btnNo.FlatAppearance.BorderSize = 0;
            this.btnNo.FlatStyle = FlatStyle.Flat;
            this.btnNo.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnNo.ForeColor = Color.White;
            this.btnNo.Location = new Point(100, 145);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(125, 30);
            this.btnNo.TabIndex = 6;
            this.btnNo.Text = "取消";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // FrmSetCameras
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.ClientSize = new Size(380, 195);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.cbDeskCameras);
            this.Controls.Add(this.lbDeskCameras);
            this.Controls.Add(this.cbHeadCameras);
            this.Controls.Add(this.lbHeadCameras);
            this.Controls.Add(this.lbTitle);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmSetCameras";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "摄像头设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
