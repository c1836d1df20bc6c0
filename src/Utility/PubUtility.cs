using System;
using System.Drawing;
using System.Runtime.InteropServices;
using OMCS.Passport;
using System.Windows.Forms;
using LanriLor.Entity;

namespace LanriLor.Utility
{
    /// <summary>
    /// 用户登录成功后，公用的一些资料数据
    /// </summary>
    public static class PubUtility
    {
        public const string uploadvideoMD5url = "http://203.0.113.10:8081/http/MD5.aspx?";
        public const string uploadvideoFileurl = "http://203.0.113.10:8081/http/UploadFile.aspx?";
        public const string downloadVideoURL = "http://203.0.113.10:8081/http/DownloadFile.aspx";
        public const string RegisterPassword = "REGISTER_PASSWORD";
        public static UserInfo USER;//当前用户
        /// <summary>
        /// False means the user is a student, true means a teacher.
        /// </summary>
        public static bool IS_TEACHER = false;//身份，False为学生，True为教师
        public static bool IS_TRAININGINSTITUTE = false;//当“协会”

        public static string website = "http://203.0.113.10:8081/";

        public static bool JUST_STUDENT = false;//只上学生端
        public static bool JUST_QIN_XUE_BAO_STUDENT = false;//只上亲学宝学生端
        public static Image headImage = null;
        public static string OldVersionPrompt = "您使用的是旧版程序，请与软件提供方联系获取新版程序！";
        //二测视频照片参数
        public static string CAMERA_NAME = "USB 2.0 Camera";
        public static bool OPEN_FLAG = true;
        /// <summary>
        /// Desk and head placement flags for students and teachers. The values are read elsewhere
        /// as 0 or 1.
        /// </summary>
        public static int STUDENT_DESK = 1;//学生放置桌面
        public static int STUDENT_HEAD = 0;//学生放置挂件
        public static int TEACHER_DESK = 0;//教师放置桌面
        public static int TEACHER_HEAD = 1;//教师放置挂件



        public static LanriLor.WebReference.VideoQuality videoQuality;//视频质量
        /// <summary>
        /// Modal message box that closes itself after time milliseconds (managed: there is no
        /// user32 off Windows). Returns 1 when the user confirms, 32000 when the time runs out.
        /// </summary>
        public static int MessageBoxTimeoutA(IntPtr hWnd, string msg, string Caps, int type, int Id, int time)
        {
            using (Form box = new Form())
            using (Timer timer = new Timer())
            {
                Label label = new Label();
                label.AutoSize = true;
                label.MaximumSize = new Size(420, 0);
                label.Location = new Point(20, 20);
                label.Text = msg;
                Button ok = new Button();
                ok.Text = "确定";
                ok.DialogResult = DialogResult.OK;
                box.Controls.Add(label);
                box.Controls.Add(ok);
                box.Text = Caps;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterScreen;
                box.MaximizeBox = false;
                box.MinimizeBox = false;
                box.ShowInTaskbar = false;
                box.TopMost = true;
                box.AcceptButton = ok;
                box.ClientSize = new Size(Math.Max(label.PreferredSize.Width + 40, 220), label.PreferredSize.Height + 80);
                ok.Location = new Point((box.ClientSize.Width - ok.Width) / 2, box.ClientSize.Height - ok.Height - 12);
                if (time > 0)
                {
                    timer.Interval = time;
                    timer.Tick += delegate { box.DialogResult = DialogResult.None; box.Close(); };
                    timer.Start();
                }
                return box.ShowDialog() == DialogResult.OK ? 1 : 32000;
            }
        }

        /// <summary>
        /// user32's FindWindow, managed (there is no user32 off Windows): the handle of an open form of this process whose
        /// title is lpWindowName (lpClassName is not compared), else IntPtr.Zero.
        /// </summary>
        public static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Text == lpWindowName)
                {
                    return form.Handle;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// user32's PostMessage, managed: WM_CLOSE (0x10) closes the form of hWnd on its own thread, as a posted message
        /// would. Returns 0 when hWnd is no form of this process.
        /// </summary>
        public static int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            if (form == null)
            {
                return 0;
            }
            if (msg == 0x0010)
            {
                form.BeginInvoke((MethodInvoker)form.Close);
            }
            return 1;
        }


        /// <summary>
        /// Role a user takes in a room. The values start at 0 with Administrator.
        /// </summary>
        public enum OnRoomType
        {
            Administrator = 0,//房间管理员
            Student,//学生
            Visitor//访客
        }
    }

    public class RoomUtility
    {
        /// <summary>
        /// Data passed when entering a room: the room id, an id and the role taken in the room.
        /// </summary>
        public struct EnterRoomData
        {
            public int RoomId;
            public int Id;
            public PubUtility.OnRoomType OnRoomType;
        }
    }
}
