/*
 * Shows a dialog that lets the user pick a courseware item to open or a video to play, and lets an
 * administrator delete courseware on the server. The caller sets the administrator flag, fills
 * both lists and hands over the video dictionary, then shows the form modally. It reads the
 * outcome through the getters: OK means open courseware, Yes means play video, and Cancel means
 * neither. The deleted-ID list is kept whatever the result, so the caller can drop those items
 * from its own data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Model;
using LanriLor.Utility;
using LanriLor.WebReference;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 选择课件或视频：打开课件返回 OK，播放视频返回 Yes，取消返回 Cancel；
    /// 老师可删除课件（在服务器上删除；删除的ID在各种返回下都由 GetDeleteCoursewareIdList 取得）
    /// </summary>
    public class FrmSelectLecture : Form
    {
        /// <summary>
        /// Controls whether deletion is allowed and which local video path is checked before
        /// playing.
        /// </summary>
        private bool _isAdministrator;
        /// <summary>
        /// Lookup used only to check that a chosen video's file exists locally; it is never null
        /// because the setter replaces null with an empty dictionary.
        /// </summary>
        private Dictionary<int, CoursewareVideo> _coursewareVideoList = new Dictionary<int, CoursewareVideo>();
        /// <summary>
        /// Gains an ID only after the server confirms the deletion, so it lists exactly the items
        /// removed from the list box.
        /// </summary>
        private List<int> _deleteCoursewareIdList = new List<int>();
        /// <summary>
        /// Stays -1 unless the open button finishes with a selected item.
        /// </summary>
        private int _chooseCoursewareId = -1;
        private int _chooseVideoId = -1;

        private IContainer components;
        private Label lbTitle;
        private Label lbCourseware;
        private ListBox lbxCourseware;
        private Label lbVideo;
        private ListBox lbxVideo;
        private Button btnOpenCourseware;
        private Button btnDeleteCourseware;
        private Button btnPlayVideo;
        private Button btnCancel;

        public FrmSelectLecture()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 是否为管理者（老师）：只有管理者可以删除课件（课件列表由 ShowCoursewareList 显示）
        /// </summary>
        public void getTeacherCourseIdAndCoursewareImageListAndIsStudent(int teacherCourseId, Dictionary<int, CoursewareImage> coursewareImageList, bool isAdministrator)
        {
            // Only the flag is stored here; the delete button stays hidden until this is called
            // with true.
            this._isAdministrator = isAdministrator;
            this.btnDeleteCourseware.Visible = isAdministrator;
        }

        /// <summary>
        /// 显示课件列表（名称与页数）
        /// </summary>
        public void ShowCoursewareList(Dictionary<int, CoursewareImage> coursewareImageList)
        {
            // Cleared first so repeated calls do not duplicate entries; a null dictionary leaves
            // the list empty.
            this.lbxCourseware.Items.Clear();
            if (coursewareImageList == null)
            {
                return;
            }
            foreach (KeyValuePair<int, CoursewareImage> item in coursewareImageList)
            {
                // For example, key 7 with an empty name and PageCount 12 is shown as "课件7（12页）".
                string name = string.IsNullOrEmpty(item.Value.Name) ? "课件" + item.Key : item.Value.Name;
                this.lbxCourseware.Items.Add(new ComboBoxItem(item.Key, name + "（" + item.Value.PageCount + "页）"));
            }
            if (this.lbxCourseware.Items.Count > 0)
            {
                // Preselects the first entry so the open and double-click actions have a target
                // without an extra click.
                this.lbxCourseware.SelectedIndex = 0;
            }
        }

        public void getCoursewareVideoList(Dictionary<int, CoursewareVideo> coursewareVideoList)
        {
            // The null fallback lets btnPlayVideo_Click call TryGetValue without a null check.
            this._coursewareVideoList = coursewareVideoList ?? new Dictionary<int, CoursewareVideo>();
        }

        /// <summary>
        /// 显示视频列表
        /// </summary>
        public void ShowVideoList(Dictionary<int, CoursewareVideo> coursewareVideoList)
        {
            // This fills the list box only; the file check in btnPlayVideo_Click uses the
            // dictionary given to getCoursewareVideoList.
            this.lbxVideo.Items.Clear();
            if (coursewareVideoList == null)
            {
                return;
            }
            foreach (KeyValuePair<int, CoursewareVideo> item in coursewareVideoList)
            {
                string name = string.IsNullOrEmpty(item.Value.Name) ? "视频" + item.Key : item.Value.Name;
                this.lbxVideo.Items.Add(new ComboBoxItem(item.Key, name));
            }
            if (this.lbxVideo.Items.Count > 0)
            {
                this.lbxVideo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 被删除的课件ID（没有时为空列表）
        /// </summary>
        public List<int> GetDeleteCoursewareIdList()
        {
            return this._deleteCoursewareIdList;
        }

        /// <summary>
        /// 选择的课件ID（未选时为-1）
        /// </summary>
        public int GetChooseCoursewareId()
        {
            return this._chooseCoursewareId;
        }

        /// <summary>
        /// 选择的视频ID（未选时为-1）
        /// </summary>
        public int GetChooseVideoId()
        {
            return this._chooseVideoId;
        }

        private void btnOpenCourseware_Click(object sender, EventArgs e)
        {
            ComboBoxItem item = this.lbxCourseware.SelectedItem as ComboBoxItem;
            if (item == null)
            {
                MessageBox.Show("请选择课件");
                return;
            }
            this._chooseCoursewareId = item.Value;
            // Setting DialogResult closes the modal form, and the caller then reads the chosen ID.
            this.DialogResult = DialogResult.OK;
        }

        private void btnDeleteCourseware_Click(object sender, EventArgs e)
        {
            ComboBoxItem item = this.lbxCourseware.SelectedItem as ComboBoxItem;
            // Rechecks the flag even though the button is hidden for non-administrators.
            if (!this._isAdministrator || item == null)
            {
                return;
            }
            if (MessageBox.Show("确定删除课件“" + item.Text + "”？", "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            try
            {
                using (MyWebService webService = new MyWebService())
                {
                    Result result = webService.DeleteCourseware(0, item.Value);
                    // If the check fails, the method returns before the ID is recorded or the list
                    // is changed.
                    if (!WebUtility.Check(result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the list and the deleted-ID record stay unchanged.
                MessageBox.Show("删除课件失败：" + ex.Message);
                return;
            }
            int index = this.lbxCourseware.SelectedIndex;
            this._deleteCoursewareIdList.Add(item.Value);
            this.lbxCourseware.Items.RemoveAt(index);
            if (this.lbxCourseware.Items.Count > 0)
            {
                // The selection moves to the item now at the same position, or to the last item
                // when the last one was removed. For example, with 3 items, deleting index 2
                // leaves 2 items, and min(2, 1) selects index 1.
                this.lbxCourseware.SelectedIndex = Math.Min(index, this.lbxCourseware.Items.Count - 1);
            }
        }

        private void btnPlayVideo_Click(object sender, EventArgs e)
        {
            ComboBoxItem item = this.lbxVideo.SelectedItem as ComboBoxItem;
            if (item == null)
            {
                MessageBox.Show("请选择视频");
                return;
            }
            CoursewareVideo video;
            // A video with no entry in the dictionary skips the file check and is still accepted.
            if (this._coursewareVideoList.TryGetValue(item.Value, out video))
            {
                // An administrator's copy is stored under LocalPath and a student's under
                // StuLocalPath; a missing path or file blocks playback.
                string path = this._isAdministrator ? video.LocalPath : video.StuLocalPath;
                if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
                {
                    MessageBox.Show("视频还未下载完成");
                    return;
                }
            }
            this._chooseVideoId = item.Value;
            this.DialogResult = DialogResult.Yes;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void lbxCourseware_DoubleClick(object sender, EventArgs e)
        {
            // A double-click takes the same path as the button, including the "请选择课件" prompt when
            // nothing is selected.
            this.btnOpenCourseware_Click(sender, e);
        }

        private void lbxVideo_DoubleClick(object sender, EventArgs e)
        {
            this.btnPlayVideo_Click(sender, e);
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
        /// The delete button starts hidden, and CancelButton makes Esc return Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            Font font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbTitle = new Label();
            this.lbCourseware = new Label();
            this.lbxCourseware = new ListBox();
            this.lbVideo = new Label();
            this.lbxVideo = new ListBox();
            this.btnOpenCourseware = new Button();
            this.btnDeleteCourseware = new Button();
            this.btnPlayVideo = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // lbTitle
            this.lbTitle.AutoSize = true;
            this.lbTitle.Font = new Font("微软雅黑", 14f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.lbTitle.ForeColor = Color.White;
            this.lbTitle.Location = new Point(20, 15);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "选择课件或视频";
            // lbCourseware
            this.lbCourseware.AutoSize = true;
            this.lbCourseware.Font = font;
            this.lbCourseware.ForeColor = Color.White;
            this.lbCourseware.Location = new Point(20, 55);
            this.lbCourseware.Name = "lbCourseware";
            this.lbCourseware.TabIndex = 1;
            this.lbCourseware.Text = "课件";
            // lbxCourseware
            this.lbxCourseware.BackColor = Color.FromArgb(58, 58, 58);
            this.lbxCourseware.BorderStyle = BorderStyle.FixedSingle;
            this.lbxCourseware.Font = font;
            this.lbxCourseware.ForeColor = Color.White;
            this.lbxCourseware.IntegralHeight = false;
            this.lbxCourseware.ItemHeight = 21;
            this.lbxCourseware.Location = new Point(20, 85);
            this.lbxCourseware.Name = "lbxCourseware";
            this.lbxCourseware.Size = new Size(280, 260);
            this.lbxCourseware.TabIndex = 2;
            this.lbxCourseware.DoubleClick += new EventHandler(this.lbxCourseware_DoubleClick);
            // lbVideo
            this.lbVideo.AutoSize = true;
            this.lbVideo.Font = font;
            this.lbVideo.ForeColor = Color.White;
            this.lbVideo.Location = new Point(320, 55);
            this.lbVideo.Name = "lbVideo";
            this.lbVideo.TabIndex = 3;
            this.lbVideo.Text = "视频";
            // lbxVideo
            this.lbxVideo.BackColor = Color.FromArgb(58, 58, 58);
            this.lbxVideo.BorderStyle = BorderStyle.FixedSingle;
            this.lbxVideo.Font = font;
            this.lbxVideo.ForeColor = Color.White;
            this.lbxVideo.IntegralHeight = false;
            this.lbxVideo.ItemHeight = 21;
            this.lbxVideo.Location = new Point(320, 85);
            this.lbxVideo.Name = "lbxVideo";
            this.lbxVideo.Size = new Size(280, 260);
            this.lbxVideo.TabIndex = 4;
            this.lbxVideo.DoubleClick += new EventHandler(this.lbxVideo_DoubleClick);
            // btnOpenCourseware
            this.btnOpenCourseware.BackColor = Color.FromArgb(44, 156, 218);
            this.btnOpenCourseware.FlatAppearance.BorderSize = 0;
            this.btnOpenCourseware.FlatStyle = FlatStyle.Flat;
            this.btnOpenCourseware.Font = font;
            this.btnOpenCourseware.ForeColor = Color.White;
            this.btnOpenCourseware.Location = new Point(20, 360);
            this.btnOpenCourseware.Name = "btnOpenCourseware";
            this.btnOpenCourseware.Size = new Size(135, 30);
            this.btnOpenCourseware.TabIndex = 5;
            this.btnOpenCourseware.Text = "打开课件";
            this.btnOpenCourseware.UseVisualStyleBackColor = false;
            this.btnOpenCourseware.Click += new EventHandler(this.btnOpenCourseware_Click);
            // btnDeleteCourseware
            this.btnDeleteCourseware.BackColor = Color.FromArgb(210, 39, 59);
            this.btnDeleteCourseware.FlatAppearance.BorderSize = 0;
            this.btnDeleteCourseware.FlatStyle = FlatStyle.Flat;
            this.btnDeleteCourseware.Font = font;
            this.btnDeleteCourseware.ForeColor = Color.White;
            this.btnDeleteCourseware.Location = new Point(165, 360);
            this.btnDeleteCourseware.Name = "btnDeleteCourseware";
            this.btnDeleteCourseware.Size = new Size(135, 30);
            this.btnDeleteCourseware.TabIndex = 6;
            this.btnDeleteCourseware.Text = "删除课件";
            this.btnDeleteCourseware.UseVisualStyleBackColor = false;
            this.btnDeleteCourseware.Visible = false;
            this.btnDeleteCourseware.Click += new EventHandler(this.btnDeleteCourseware_Click);
            // btnPlayVideo
            this.btnPlayVideo.BackColor = Color.FromArgb(44, 156, 218);
            this.btnPlayVideo.FlatAppearance.BorderSize = 0;
            this.btnPlayVideo.FlatStyle = FlatStyle.Flat;
            this.btnPlayVideo.Font = font;
            this.btnPlayVideo.ForeColor = Color.White;
            this.btnPlayVideo.Location = new Point(320, 360);
            this.btnPlayVideo.Name = "btnPlayVideo";
            this.btnPlayVideo.Size = new Size(135, 30);
            this.btnPlayVideo.TabIndex = 7;
            this.btnPlayVideo.Text = "播放视频";
            this.btnPlayVideo.UseVisualStyleBackColor = false;
            this.btnPlayVideo.Click += new EventHandler(this.btnPlayVideo_Click);
            // btnCancel
            this.btnCancel.BackColor = Color.FromArgb(90, 92, 100);
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = font;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(465, 360);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(135, 30);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // FrmSelectLecture
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(620, 410);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.lbCourseware);
            this.Controls.Add(this.lbxCourseware);
            this.Controls.Add(this.lbVideo);
            this.Controls.Add(this.lbxVideo);
            this.Controls.Add(this.btnOpenCourseware);
            this.Controls.Add(this.btnDeleteCourseware);
            this.Controls.Add(this.btnPlayVideo);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmSelectLecture";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选择课件";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
