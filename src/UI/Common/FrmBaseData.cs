/*
 * Shows the current user's basic profile. The constructor loads the shared head image, gets the
 * data from GetUser and fills the labels with ShowUser. GetUser starts from the login-time user
 * and overwrites the name and coin balance when the web service result passes WebUtility.Check.
 * ShowHeadImage keeps the shared image, this page and the optional main-window picture in step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Entity;
using LanriLor.Properties;
using LanriLor.Utility;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 基本资料页（培训机构；学生页 UI.Student.FrmBaseData 在此基础上增加修改）。
    /// 资料取自 Web 服务，取不到时显示登录时的资料。
    /// </summary>
    public class FrmBaseData : Form
    {
        /// <summary>
        /// 主界面的头像，头像更新后同步（可为 null）
        /// </summary>
        protected PictureBox _userHeadImage;

        private IContainer components;

        protected Label lbTitle;

        protected PictureBox pbHeadImage;

        protected Label lbCode;

        protected Label lbName;

        protected Label lbSex;

        protected Label lbTel;

        protected Label lbAddress;

        protected Label lbCoinBalance;

        public FrmBaseData(PictureBox userHeadImage)
        {
            // This must run first, because it creates the picture box and labels that are filled
            // below.
            this.InitializeComponent();
            this._userHeadImage = userHeadImage;
            this.pbHeadImage.Image = PubUtility.headImage;
            // GetUser is virtual and is called from the base constructor, so a subclass override
            // runs before that subclass's constructor body.
            this.ShowUser(this.GetUser());
        }

        /// <summary>
        /// 从服务取得当前用户资料：名称与余额取自服务，其余取自登录资料
        /// </summary>
        protected virtual UserInfo GetUser()
        {
            UserInfo userInfo = PubUtility.USER;
            try
            {
                LanriLor.WebReference.MyWebService myWebService = new LanriLor.WebReference.MyWebService();
                LanriLor.WebReference.UserResult result = myWebService.GetUserById(0, userInfo.UserId);
                // When Check returns false, nothing is overwritten and the login-time values are
                // returned.
                if (WebUtility.Check(result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    userInfo.Name = result.User.Name;
                    userInfo.SurplusCoinMoney = result.User.SurplusCoinMoney;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a failed connection, is shown to the user, and the login
                // data is still returned.
                MessageBox.Show(ex.Message);
            }
            return userInfo;
        }

        /// <summary>
        /// 显示资料
        /// </summary>
        protected void ShowUser(UserInfo userInfo)
        {
            this.lbCode.Text = "帐号：" + userInfo.Code;
            this.lbName.Text = "姓名：" + userInfo.Name;
            this.lbSex.Text = "性别：" + userInfo.Sex;
            this.lbTel.Text = "电话：" + userInfo.Tel;
            this.lbAddress.Text = "地址：" + userInfo.Address;
            // For example, a balance of 12.5 reads as 课币余额：12.5 元.
            this.lbCoinBalance.Text = String.Format("课币余额：{0} 元", userInfo.SurplusCoinMoney);
        }

        /// <summary>
        /// 更新头像（本页与主界面）
        /// </summary>
        protected void ShowHeadImage(Image headImage)
        {
            // Pages constructed later start with this image, because the constructor reads
            // PubUtility.headImage.
            PubUtility.headImage = headImage;
            this.pbHeadImage.Image = headImage;
            if (this._userHeadImage != null)
            {
                // The main window shows the head image as its background image, not through Image.
                this._userHeadImage.BackgroundImage = headImage;
            }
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
        /// 资料标签：左侧 34，自 top 起
        /// </summary>
        protected static Label CreateLabel(string name, int left, int top)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            label.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            label.ForeColor = Color.FromArgb(149, 149, 149);
            label.Location = new Point(left, top);
            label.Name = name;
            return label;
        }

        /// <summary>
        /// The field labels are stacked 27 pixels apart to the right of the picture box, and the
        /// balance label sits below the picture box.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbHeadImage = new PictureBox();
            ((ISupportInitialize)this.pbHeadImage).BeginInit();
            this.SuspendLayout();
            // lbTitle
            this.lbTitle = CreateLabel("lbTitle", 33, 27);
            this.lbTitle.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbTitle.Text = "基本资料";
            // pbHeadImage
            this.pbHeadImage.BackColor = Color.Transparent;
            this.pbHeadImage.Location = new Point(37, 70);
            this.pbHeadImage.Name = "pbHeadImage";
            this.pbHeadImage.Size = new Size(131, 131);
            this.pbHeadImage.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbHeadImage.TabStop = false;
            // 资料
            this.lbCode = CreateLabel("lbCode", 200, 75);
            this.lbName = CreateLabel("lbName", 200, 102);
            this.lbSex = CreateLabel("lbSex", 200, 129);
            this.lbTel = CreateLabel("lbTel", 200, 156);
            this.lbAddress = CreateLabel("lbAddress", 200, 183);
            this.lbCoinBalance = CreateLabel("lbCoinBalance", 37, 225);
            // FrmBaseData
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(44, 46, 52);
            this.BackgroundImage = Resources.BaseData_Background;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(1096, 637);
            this.Controls.Add(this.lbCoinBalance);
            this.Controls.Add(this.lbAddress);
            this.Controls.Add(this.lbTel);
            this.Controls.Add(this.lbSex);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.lbCode);
            this.Controls.Add(this.pbHeadImage);
            this.Controls.Add(this.lbTitle);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmBaseData";
            this.Text = "基本资料";
            ((ISupportInitialize)this.pbHeadImage).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
