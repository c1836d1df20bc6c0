/*
 * Shows the logged-in student's profile and lets the student edit it after a password check.
 * GetUser refreshes the shared PubUtility.USER from the web service and returns it, and the base
 * form receives the caller's head-image PictureBox. Editing toggles between btnUpdate and the
 * hidden plEdit panel. Update fills the panel from the cached user, upload loads a new head image
 * into the preview and remembers its path, and save uploads that image if there is one, submits
 * the profile, then re-reads and shows it. Cancel just swaps the panel back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Entity;
using LanriLor.Properties;
using LanriLor.UI.Common;
using LanriLor.Utility;

namespace LanriLor.UI.Student
{
    /// <summary>
    /// 学生基本资料页：显示服务中的学生资料；输入密码后可修改姓名、性别、电话、地址、密码与头像。
    /// </summary>
    public class FrmBaseData : LanriLor.UI.Common.FrmBaseData
    {
        private Panel plEdit;

        private TextBox tbName;

        private ComboBox cbSex;

        private TextBox tbTel;

        private TextBox tbAddress;

        private TextBox tbPassword;

        private PictureBox pbEditHeadImage;

        private Button btnUploadHead;

        private Button btnSave;

        private Button btnCancel;

        private Button btnUpdate;

        private OpenFileDialog openFileDialog;

        /// <summary>
        /// 待上传的头像文件，未选择时为空
        /// </summary>
        private string _headImageFile = string.Empty;

        public FrmBaseData(PictureBox userHeadImage)
            : base(userHeadImage)
        {
            this.InitializeComponent();
            ControlUtility.SetLengthLimit(this.tbName, this.tbTel, this.tbAddress);
        }

        /// <summary>
        /// 学生的全部资料取自 GetStudentById，并更新登录资料
        /// </summary>
        protected override UserInfo GetUser()
        {
            try
            {
                LanriLor.WebReference.MyWebService myWebService = new LanriLor.WebReference.MyWebService();
                LanriLor.WebReference.UserInfoResult result = myWebService.GetStudentById(0, PubUtility.USER.UserId);
                // On a failed check or an exception the cached PubUtility.USER is kept and
                // returned, so the previous user is shown instead.
                if (WebUtility.Check(result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    PubUtility.USER = result.User;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return PubUtility.USER;
        }

        /// <summary>
        /// 修改前先验证密码
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            FrmPassword frmPassword = new FrmPassword(PubUtility.USER.Password);
            frmPassword.ShowInTaskbar = false;
            DialogResult dialogResult = frmPassword.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // before the result is used.
            frmPassword.Dispose();
            if (dialogResult != DialogResult.OK)
            {
                return;
            }
            UserInfo userInfo = PubUtility.USER;
            this.tbName.Text = userInfo.Name;
            // Any value other than 女 selects index 0, so an empty or unknown Sex shows as 男.
            this.cbSex.SelectedIndex = userInfo.Sex == "女" ? 1 : 0;
            this.tbTel.Text = userInfo.Tel;
            this.tbAddress.Text = userInfo.Address;
            this.tbPassword.Text = userInfo.Password;
            this.pbEditHeadImage.Image = PubUtility.headImage;
            // The preview starts from the current head image, and clearing the path means save
            // will not upload unless a new file is chosen.
            this._headImageFile = string.Empty;
            this.btnUpdate.Visible = false;
            this.plEdit.Visible = true;
        }

        private void btnUploadHead_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                // 读入内存后释放文件
                using (Image image = Image.FromFile(this.openFileDialog.FileName))
                {
                    this.pbEditHeadImage.Image = new Bitmap(image);
                }
                // The path is kept only after the image has loaded; a file that fails to load
                // leaves the earlier preview and path.
                this._headImageFile = this.openFileDialog.FileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Edited values are not reset here; the next btnUpdate_Click refills every field from
            // the cached user.
            this.plEdit.Visible = false;
            this.btnUpdate.Visible = true;
        }

        /// <summary>
        /// 保存：上传头像（若有），再提交资料
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only name and password are required; trimming rejects input made only of spaces.
            if (this.tbName.Text.Trim() == "")
            {
                MessageBox.Show("姓名不能为空！");
                return;
            }
            if (this.tbPassword.Text.Trim() == "")
            {
                MessageBox.Show("密码不能为空！");
                return;
            }
            UserInfo old = PubUtility.USER;
            UserInfo userInfo = new UserInfo();
            // Fields the panel does not edit are copied from the cached user so UpdateStudent
            // receives them unchanged; the new head image goes separately as uploadPath.
            userInfo.UserId = old.UserId;
            userInfo.Code = old.Code;
            userInfo.HeadImagePath = old.HeadImagePath;
            userInfo.WebSiteId = old.WebSiteId;
            userInfo.SurplusCoinMoney = old.SurplusCoinMoney;
            userInfo.ProvincesId = old.ProvincesId;
            userInfo.CityId = old.CityId;
            userInfo.DistrictId = old.DistrictId;
            userInfo.Name = this.tbName.Text.Trim();
            userInfo.Sex = this.cbSex.Text;
            userInfo.Tel = this.tbTel.Text.Trim();
            userInfo.Address = this.tbAddress.Text.Trim();
            userInfo.Password = this.tbPassword.Text.Trim();

            string uploadPath = string.Empty;
            // With no new file uploadPath stays empty; a failed upload ends the save before the
            // profile is sent.
            if (this._headImageFile != string.Empty && !WebUtility.UploadImage(userInfo.UserId, this._headImageFile, out uploadPath))
            {
                return;
            }
            try
            {
                LanriLor.WebReference.MyWebService myWebService = new LanriLor.WebReference.MyWebService();
                LanriLor.WebReference.Result result = myWebService.UpdateStudent(0, userInfo, uploadPath);
                if (!WebUtility.Check(result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            // The cache is updated before GetUser, so if the re-read fails, GetUser returns and
            // shows the submitted values.
            PubUtility.USER = userInfo;
            // 重新读取资料（头像路径由服务决定）
            UserInfo newUser = this.GetUser();
            this.ShowUser(newUser);
            if (this._headImageFile != string.Empty)
            {
                Image headImage;
                // The head image is fetched only after a new upload, from the path the re-read
                // user carries; if the fetch fails, ShowHeadImage is skipped.
                if (WebUtility.GetImageFromNet(newUser.HeadImagePath, out headImage))
                {
                    this.ShowHeadImage(headImage);
                }
            }
            this.plEdit.Visible = false;
            this.btnUpdate.Visible = true;
            MessageBox.Show("保存成功！");
        }

        /// <summary>
        /// Edit text boxes share x 80 and width 260 and are placed by top, 40 pixels apart: 10, 90,
        /// 130 and 170, with the sex box at 50.
        /// </summary>
        private static TextBox CreateTextBox(string name, int top)
        {
            TextBox textBox = new TextBox();
            textBox.BackColor = Color.FromArgb(58, 58, 58);
            textBox.BorderStyle = BorderStyle.FixedSingle;
            textBox.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            textBox.ForeColor = Color.White;
            textBox.Location = new Point(80, top);
            textBox.Name = name;
            textBox.Size = new Size(260, 26);
            return textBox;
        }

        private static Button CreateButton(string name, string text, Image image, int left, int top)
        {
            Button button = new Button();
            button.BackColor = Color.FromArgb(63, 65, 72);
            button.BackgroundImage = image;
            button.FlatAppearance.BorderSize = 0;
            button.FlatStyle = FlatStyle.Flat;
            button.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            button.ForeColor = Color.White;
            button.Location = new Point(left, top);
            button.Name = name;
            button.Size = new Size(100, 30);
            button.Text = text;
            button.UseVisualStyleBackColor = false;
            return button;
        }

        /// <summary>
        /// Only btnUpdate and plEdit go on the form itself; the edit controls live in plEdit, which
        /// starts hidden at y 285 below btnUpdate at y 235.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.openFileDialog = new OpenFileDialog();
            this.openFileDialog.Filter = "图片文件(*.jpg;*.jpeg;*.png;*.bmp)|*.jpg;*.jpeg;*.png;*.bmp";
            this.openFileDialog.Title = "选择头像";
            // btnUpdate
            this.btnUpdate = CreateButton("btnUpdate", "修改", Resources.BaseData_Modify, 200, 235);
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            // plEdit
            this.plEdit = new Panel();
            this.plEdit.BackColor = Color.FromArgb(44, 46, 52);
            this.plEdit.Location = new Point(33, 285);
            this.plEdit.Name = "plEdit";
            this.plEdit.Size = new Size(700, 260);
            this.plEdit.Visible = false;
            Label lbEditName = CreateLabel("lbEditName", 0, 13);
            lbEditName.Text = "姓名：";
            Label lbEditSex = CreateLabel("lbEditSex", 0, 53);
            lbEditSex.Text = "性别：";
            Label lbEditTel = CreateLabel("lbEditTel", 0, 93);
            lbEditTel.Text = "电话：";
            Label lbEditAddress = CreateLabel("lbEditAddress", 0, 133);
            lbEditAddress.Text = "地址：";
            Label lbEditPassword = CreateLabel("lbEditPassword", 0, 173);
            lbEditPassword.Text = "密码：";
            this.tbName = CreateTextBox("tbName", 10);
            this.cbSex = new ComboBox();
            this.cbSex.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSex.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.cbSex.Items.AddRange(new object[] { "男", "女" });
            this.cbSex.Location = new Point(80, 50);
            this.cbSex.Name = "cbSex";
            this.cbSex.Size = new Size(100, 28);
            this.tbTel = CreateTextBox("tbTel", 90);
            this.tbAddress = CreateTextBox("tbAddress", 130);
            this.tbPassword = CreateTextBox("tbPassword", 170);
            this.tbPassword.PasswordChar = '*';
            this.pbEditHeadImage = new PictureBox();
            this.pbEditHeadImage.BackColor = Color.Transparent;
            this.pbEditHeadImage.Location = new Point(420, 10);
            this.pbEditHeadImage.Name = "pbEditHeadImage";
            this.pbEditHeadImage.Size = new Size(131, 131);
            this.pbEditHeadImage.SizeMode = PictureBoxSizeMode.StretchImage;
            this.btnUploadHead = CreateButton("btnUploadHead", "上传头像", Resources.BaseData_UploadHead, 435, 150);
            this.btnUploadHead.Click += new EventHandler(this.btnUploadHead_Click);
            this.btnCancel = CreateButton("btnCancel", "取消", Resources.BaseData_CancelBox, 80, 215);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnSave = CreateButton("btnSave", "保存", Resources.BaseData_SaveBox, 240, 215);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.plEdit.Controls.Add(lbEditName);
            this.plEdit.Controls.Add(lbEditSex);
            this.plEdit.Controls.Add(lbEditTel);
            this.plEdit.Controls.Add(lbEditAddress);
            this.plEdit.Controls.Add(lbEditPassword);
            this.plEdit.Controls.Add(this.tbName);
            this.plEdit.Controls.Add(this.cbSex);
            this.plEdit.Controls.Add(this.tbTel);
            this.plEdit.Controls.Add(this.tbAddress);
            this.plEdit.Controls.Add(this.tbPassword);
            this.plEdit.Controls.Add(this.pbEditHeadImage);
            this.plEdit.Controls.Add(this.btnUploadHead);
            this.plEdit.Controls.Add(this.btnCancel);
            this.plEdit.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.plEdit);
            this.Name = "FrmBaseData";
            this.Text = "学生基本资料";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
