using System;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.UI.Common;
using LanriLor.Utility;

namespace LanriLor
{
    static class Program
    {
        /// <summary>
        /// 程序版本号，与每个 Web 请求的版本参数相同
        /// </summary>
        public const int APP_VERSION = 0;

        /// <summary>
        /// 应用程序的主入口点：版本检查、登录，再按身份打开主界面
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before any window is created. SetCompatibleTextRenderingDefault
            // throws InvalidOperationException once the first window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Settings are applied first, so the website and AnyChat server are set before the
            // version check makes its first web request.
            ApplySettings();

            // 旧版本（或连不上服务器）时不启动
            if (WebUtility.IsOldVersion(APP_VERSION))
            {
                return;
            }

            FrmLogin frmLogin = new FrmLogin();
            // Any result other than OK, including the window being closed, ends the program
            // without opening a main window.
            if (frmLogin.ShowDialog() != DialogResult.OK)
            {
                frmLogin.Dispose();
                return;
            }
            // The login result is read before Dispose, because the form's data should not be used
            // after it is disposed.
            SetLoginUser(frmLogin.GetLoginResult());
            frmLogin.Dispose();

            // The flag set just above decides which main form runs. Application.Run returns only
            // when that form closes.
            if (PubUtility.IS_TRAININGINSTITUTE)
            {
                Application.Run(new LanriLor.UI.TrainingInstitute.FrmMain());
            }
            else
            {
                Application.Run(new LanriLor.UI.Common.FrmMain());
            }
        }

        /// <summary>
        /// 从配置文件读取 Web 服务网站与 AnyChat 服务器地址
        /// </summary>
        public static void ApplySettings()
        {
            PubUtility.website = Properties.Settings.Default.Website;
            ZalreVia.ServerDomain = Properties.Settings.Default.AnyChatServer;
            ZalreVia.ServerPort = Properties.Settings.Default.AnyChatPort;
        }

        /// <summary>
        /// 登录成功后保存当前用户、身份与头像
        /// </summary>
        public static void SetLoginUser(LanriLor.WebReference.LoginResult result)
        {
            // Both flags come from the same UserType, so at most one of them is true. For any
            // other user type, both are false.
            PubUtility.USER = result.User;
            PubUtility.IS_TEACHER = result.UserType == LanriLor.WebReference.UserType.Teacher;
            PubUtility.IS_TRAININGINSTITUTE = result.UserType == LanriLor.WebReference.UserType.TrainingInstitute;
            // The image starts as null. With an empty path, PubUtility.headImage is therefore
            // reset to null and does not keep an earlier user's image.
            Image headImage = null;
            if (!string.IsNullOrEmpty(result.User.HeadImagePath))
            {
                WebUtility.GetImageFromNet(result.User.HeadImagePath, out headImage);
            }
            PubUtility.headImage = headImage;
        }
    }
}
