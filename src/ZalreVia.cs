/*
 * Static helpers that wrap AnyChatCoreSDK for one chat client. They read user descriptors packed
 * into session names, send text and buffers, set up and open local camera streams from
 * ConfigUtility.ConfigData, and place remote video inside WinForms panels. Every start, restart
 * and layout call records its panel in SystemSetting.PanelSet under the key "anychatId-deviceId",
 * replacing any earlier entry. StartLocalVideo and the two restarts store the config and parse it
 * into the shared videoInfo, which SwitchVideo later reads. Listing users runs GetUserList, then
 * GetRemoteUser, then GetUserNameByID, then byteToString for each online id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static ANYCHATAPI.SystemSetting;
using LanriLor.Model;
using LanriLor.Utility;
using static LanriLor.Utility.ConfigUtility;
using ANYCHATAPI;
using LanriLor.WebReference;
using Microsoft.DirectX.Direct3D;
using Font = System.Drawing.Font;
using System.Text;
using System.Drawing;

namespace LanriLor
{
    class ZalreVia
    {
        /// <summary>
        /// Holds the parsed stream settings. Widths, heights and fps come straight from the config,
        /// and the bitrates are the config number times 1024. Each field is passed by ref with size
        /// 4, the byte size of an int.
        /// </summary>
        public struct VideoInfo
        {
            public int HighBitRate;
            public int LowBitRate;
            public int HeadHeight;
            public int HeadWidth;
            public int DeskHeight;
            public int DeskWidth;
            public int HeadFps;
            public int DeskFps;
        }

        /// <summary>
        /// There is a single shared copy, which every InitVideoInfo overwrites. SwitchVideo reads
        /// whatever the last start or restart left here, and all fields are zero before the first
        /// of them runs.
        /// </summary>
        public static VideoInfo videoInfo;
        public static string AppGuid = "00000000-0000-0000-0000-000000000000";
        public static string SigningUrl = "http://203.0.113.10:8082/RsaSign";
        public static string ServerDomain = "cloud.anychat.cn";
        public static int ServerPort = 8906;
        /// <summary>
        /// Set by each start or restart before InitVideoInfo runs, because InitVideoInfo reads only
        /// this field, so the most recent caller's config wins.
        /// </summary>
        private static ConfigUtility.ConfigData ConfigData;

        /// <summary>
        /// 通过远程AnyChatId获取指定的远程用户
        /// </summary>
        /// <param name="remoteAnyChatId"></param>
        /// <returns></returns>
        public static User GetRemoteUser(int remoteAnyChatId)
        {
            // The user name carries a comma-separated descriptor: a leading 0, the user id, the
            // UserType number, the nickname, and optionally the head and desk camera flags.
            string SessionNameEx = GetUserNameByID(remoteAnyChatId);
            string[] userInfo = SessionNameEx.Split(',');
            User remoteUser = new User();
            // A first field other than "0" ends the application. An empty name from byteToString
            // also lands here, because an empty string splits into one empty field.
            if(userInfo[0] != "0")
            {
                MessageBox.Show("当前使用的是旧版程序");
                Application.Exit();
                return null;
            }
            remoteUser.UserId = Int32.Parse(userInfo[1]);
            remoteUser.UserType = (UserType)Int32.Parse(userInfo[2]);
            remoteUser.Nickname = userInfo[3];
            // Exactly four fields means no flags were sent, so both cameras count as available.
            // For example, "0,12,2,nick" gives user 12 of type 2 with both cameras on. Otherwise
            // fields 4 and 5 go through Convert.ToBoolean, which accepts "True" or "False" in any
            // letter case.
            if (userInfo.Length == 4)
            {
                remoteUser.HeadCamerasAvailable = true;
                remoteUser.DeskCamerasAvailable = true;
            }
            else
            {
                remoteUser.HeadCamerasAvailable = Convert.ToBoolean(userInfo[4]);
                remoteUser.DeskCamerasAvailable = Convert.ToBoolean(userInfo[5]);
            }
            remoteUser.AnyChatId = remoteAnyChatId;
            return remoteUser;
        }

        /// <summary>
        /// 通过直播的方式向所有人发送图片信息
        /// </summary>
        /// <param name="Buffer"></param>
        public static void SendImageToAll(byte[] Buffer)
        {
            int visitorCount;
            // Goes through GetUserList, so parents and visitors get nothing. A UserId seen under
            // several AnyChat ids receives the buffer once, at its smallest id, and the visitor
            // count is ignored.
            List<User> UserList = GetUserList(out visitorCount);
            foreach (var user in UserList)
            {
                AnyChatCoreSDK.TransBuffer(user.AnyChatId, Buffer, Buffer.Length);
            }
        }

        /// <summary>
        /// 通过直播的方式向所有人发送文字互动信息
        /// </summary>
        /// <param name="message"></param>
        public static void SendTextMessageToAll(string message)
        {
            // The SDK gets the byte length under Encoding.Default, not the character count, so a
            // multibyte character adds more than one to length.
            int length = System.Text.Encoding.Default.GetBytes(message).Length;
            AnyChatCoreSDK.SendTextMessage(-1, false, message, length);//-1代表给所有人发送
        }

        /// <summary>
        /// 向指定用户发送文字信息
        /// </summary>
        /// <param name="anychatId"></param>
        /// <param name="message"></param>
        public static void SendTextMessage(int anychatId,string message)
        {
            // Same byte-length rule as the broadcast. Here the target is one id and the second
            // argument is true instead of false.
            int length = System.Text.Encoding.Default.GetBytes(message).Length;
            AnyChatCoreSDK.SendTextMessage(anychatId, true, message, length);
        }        

        /// <summary>
        /// 开启本地的视频
        /// </summary>
        /// <param name="headPnl"></param>
        /// <param name="deskPnl"></param>
        /// <param name="configData"></param>
        /// <param name="isAdministrator"></param>
        /// <param name="localAnyChatId"></param>
        public static void StartLocalVideo(Panel headPnl, Panel deskPnl, ConfigUtility.ConfigData configData, bool isAdministrator, int localAnyChatId)
        {
            // Stored before InitVideoInfo because that method reads only the static field; the
            // parsed values then feed every ref argument below.
            ConfigData = configData;
            InitVideoInfo();
            if (configData.HeadCamerasAvailable)//启动头像视频流
            {
                int deviceId = isAdministrator ? PubUtility.TEACHER_HEAD : PubUtility.STUDENT_HEAD;//如果是管理员则是教师头像，学生则是学生头像

                // Passes the configured camera name for this stream. Its length is the character
                // count, unlike the byte counts used for text messages.
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                    (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_NAME,
                    configData.HeadCameras,
                    configData.HeadCameras.ToCharArray().Length);
                // The local preview fills the whole panel from its top-left corner, with none of
                // the 4:3 centering used for remote head video.
                AnyChatCoreSDK.SetVideoPosEx(-1, headPnl.Handle, 0, 0, headPnl.Width, headPnl.Height, deviceId, 0);
                // Removing an existing entry first means Add meets no duplicate key and each local
                // stream keeps exactly one panel.
                string key = $"{localAnyChatId}-{deviceId}";
                if (SystemSetting.PanelSet.ContainsKey(key))
                {
                    SystemSetting.PanelSet.Remove(key);
                }
                PanelInfo info = new PanelInfo();
                info.Panel = headPnl;
                info.IsHead = true;
                SystemSetting.PanelSet.Add(key, info);

                // Every setting goes in before UserCameraControlEx opens the device at the end of
                // the branch. The head stream always gets LowBitRate here, whatever the role.
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                                                (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_RESOLUTION_WIDTH,
                                                ref videoInfo.HeadWidth, 4);
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_RESOLUTION_HEIGHT,
                               ref videoInfo.HeadHeight, 4);
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_FPS,
                               ref videoInfo.HeadFps, 4);
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_VIDEO_BITRATE,
                               ref videoInfo.LowBitRate, 4);

                int keyframe = 1;//当前代码笔记只允许1秒关键帧
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_KEYFRAME,
                               ref keyframe, 4);

                // Opens the local camera for this stream once its name, window and encoding
                // settings are all in place.
                AnyChatCoreSDK.UserCameraControlEx(-1, true, deviceId, 0, String.Empty);
            }
            else
            {
                // Without a head camera, the panel only shows a placeholder image, and no stream
                // settings or PanelSet entry are made.
                headPnl.BackgroundImage = Properties.Resources.Video_Lose;
            }

            if (configData.DeskCamerasAvailable)//启动桌面视频流
            {
                // Mirrors the head branch, except that the bitrate depends on the role and the
                // placeholder is the large image.
                int deviceId = isAdministrator ? PubUtility.TEACHER_DESK : PubUtility.STUDENT_DESK;
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                    (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_NAME,
                    configData.DeskCameras,
                    configData.DeskCameras.ToCharArray().Length);
                AnyChatCoreSDK.SetVideoPosEx(-1, deskPnl.Handle, 0, 0, deskPnl.Width, deskPnl.Height, deviceId, 0);
                string key = $"{localAnyChatId}-{deviceId}";
                if (SystemSetting.PanelSet.ContainsKey(key))
                {
                    SystemSetting.PanelSet.Remove(key);
                }
                PanelInfo info = new PanelInfo();
                info.Panel = deskPnl;
                info.IsHead = false;
                SystemSetting.PanelSet.Add(key, info);

                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                                    (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_RESOLUTION_WIDTH,
                                    ref videoInfo.DeskWidth, 4);
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_RESOLUTION_HEIGHT,
                               ref videoInfo.DeskHeight, 4);
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_FPS,
                               ref videoInfo.DeskFps, 4);
                int bitRate = isAdministrator ? videoInfo.HighBitRate : videoInfo.LowBitRate;//管理员桌面码流是高码，学生则是低码
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_VIDEO_BITRATE,
                               ref bitRate, 4);

                int keyframe = 1;//当前代码笔记只允许1秒关键帧
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_KEYFRAME,
                               ref keyframe, 4);

                AnyChatCoreSDK.UserCameraControlEx(-1, true, deviceId, 0, String.Empty);
            }
            else
            {
                deskPnl.BackgroundImage = Properties.Resources.Video_BigLose;
            }

            // The microphone is opened whether or not either camera was available.
            AnyChatCoreSDK.UserSpeakControlEx(-1, true, 0, 0, String.Empty);                    
        }
        /// <summary>
        /// 单独重启本地人员头像视频
        /// </summary>
        /// <param name="headPnl"></param>
        /// <param name="configData"></param>
        /// <param name="isAdministrator"></param>
        /// <param name="localAnyChatId"></param>
        public static void restartLocalHeadVideo(Panel headPnl, ConfigUtility.ConfigData configData, bool isAdministrator, int localAnyChatId)
        {
            // Repeats the head branch of StartLocalVideo for a panel that may have been resized.
            // It sends no FPS, and it picks the bitrate from the panel width instead of the role.
            ConfigData = configData;
            InitVideoInfo();
            if (configData.HeadCamerasAvailable)//启动头像视频流
            {
                int deviceId = isAdministrator ? PubUtility.TEACHER_HEAD : PubUtility.STUDENT_HEAD;//如果是管理员则是教师头像，学生则是学生头像

                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                    (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_NAME,
                    configData.HeadCameras,
                    configData.HeadCameras.ToCharArray().Length);
                AnyChatCoreSDK.SetVideoPosEx(-1, headPnl.Handle, 0, 0, headPnl.Width, headPnl.Height, deviceId, 0);
                string key = $"{localAnyChatId}-{deviceId}";
                if (SystemSetting.PanelSet.ContainsKey(key))
                {
                    SystemSetting.PanelSet.Remove(key);
                }
                PanelInfo info = new PanelInfo();
                info.Panel = headPnl;
                info.IsHead = true;
                SystemSetting.PanelSet.Add(key, info);

                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                                                (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_RESOLUTION_WIDTH,
                                                ref videoInfo.HeadWidth, 4);
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_RESOLUTION_HEIGHT,
                               ref videoInfo.HeadHeight, 4);
                // Width decides the rate: a 960-wide panel gets LowBitRate, while a 1280-wide or
                // wider one gets HighBitRate.
                if (headPnl.Width < 1280)//放大才提码流
                {
                    AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                    (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_VIDEO_BITRATE,
                    ref videoInfo.LowBitRate, 4);
                }
                else
                {
                    AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                    (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_VIDEO_BITRATE,
                    ref videoInfo.HighBitRate, 4);
                }
                
                int keyframe = 1;//当前代码笔记只允许1秒关键帧
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_KEYFRAME,
                               ref keyframe, 4);

                AnyChatCoreSDK.UserCameraControlEx(-1, true, deviceId, 0, String.Empty);
            }
            else
            {
                // The same 1280 threshold picks the small or the large placeholder image.
                if (headPnl.Width < 1280)//放大才提图片
                {
                    headPnl.BackgroundImage = Properties.Resources.Video_Lose;
                }
                else
                {
                    headPnl.BackgroundImage = Properties.Resources.Video_BigLose;
                }                
            }
            AnyChatCoreSDK.UserSpeakControlEx(-1, true, 0, 0, String.Empty);
        }
        /// <summary>
        /// 单独本地人员桌面视频
        /// </summary>
        /// <param name="deskPnl"></param>
        /// <param name="configData"></param>
        /// <param name="isAdministrator"></param>
        /// <param name="localAnyChatId"></param>
        public static void restartLocalDeskVideo(Panel deskPnl, ConfigUtility.ConfigData configData, bool isAdministrator, int localAnyChatId)
        {
            // Desk counterpart of restartLocalHeadVideo, with the same width rule for bitrate and
            // placeholder.
            ConfigData = configData;
            InitVideoInfo();

            if (configData.DeskCamerasAvailable)//启动桌面视频流
            {
                int deviceId = isAdministrator ? PubUtility.TEACHER_DESK : PubUtility.STUDENT_DESK;
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                    (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_NAME,
                    configData.DeskCameras,
                    configData.DeskCameras.ToCharArray().Length);
                AnyChatCoreSDK.SetVideoPosEx(-1, deskPnl.Handle, 0, 0, deskPnl.Width, deskPnl.Height, deviceId, 0);
                string key = $"{localAnyChatId}-{deviceId}";
                if (SystemSetting.PanelSet.ContainsKey(key))
                {
                    SystemSetting.PanelSet.Remove(key);
                }
                PanelInfo info = new PanelInfo();
                info.Panel = deskPnl;
                info.IsHead = false;
                SystemSetting.PanelSet.Add(key, info);

                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                                    (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_RESOLUTION_WIDTH,
                                    ref videoInfo.DeskWidth, 4);
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_RESOLUTION_HEIGHT,
                               ref videoInfo.DeskHeight, 4);
                // Width below 1280 sends LowBitRate, otherwise HighBitRate, whatever the role.
                if (deskPnl.Width < 1280)//放大才提码流
                {
                    AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                                   (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_VIDEO_BITRATE,
                                   ref videoInfo.LowBitRate, 4);
                }
                else
                {
                    AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                                  (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_VIDEO_BITRATE,
                                  ref videoInfo.HighBitRate, 4);
                }                

                int keyframe = 1;//当前代码笔记只允许1秒关键帧
                AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                               (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_KEYFRAME,
                               ref keyframe, 4);

                AnyChatCoreSDK.UserCameraControlEx(-1, true, deviceId, 0, String.Empty);
            }
            else
            {
                if (deskPnl.Width < 1280)//放大才提图片
                {
                    deskPnl.BackgroundImage = Properties.Resources.Video_Lose;
                }
                else
                {
                    deskPnl.BackgroundImage = Properties.Resources.Video_BigLose;
                }
            }
            AnyChatCoreSDK.UserSpeakControlEx(-1, true, 0, 0, String.Empty);
        }

        /// <summary>
        /// Resolutions must read like "640X480" with an upper-case X, since Split is
        /// case-sensitive. Bitrates drop a "K" and are multiplied by 1024, so "512K" gives 524288.
        /// Convert.ToInt32 throws FormatException on any field that is not a number after this.
        /// </summary>
        private static void InitVideoInfo()
        {
            String[] sResolution = ConfigData.HeadResolution.Split('X');
            String[] sDeskResolution = ConfigData.DeskResolution.Split('X');
            videoInfo.HeadWidth = Convert.ToInt32(sResolution[0]);
            videoInfo.HeadHeight = Convert.ToInt32(sResolution[1]);
            videoInfo.DeskWidth = Convert.ToInt32(sDeskResolution[0]);
            videoInfo.DeskHeight = Convert.ToInt32(sDeskResolution[1]);
            string sLowBitRate = ConfigData.LowBitrate.Replace("K", String.Empty);
            videoInfo.LowBitRate = Convert.ToInt32(sLowBitRate) * 1024;
            string sHighBitRate = ConfigData.HighBitrate.Replace("K", String.Empty);
            videoInfo.HighBitRate = Convert.ToInt32(sHighBitRate) * 1024;
            videoInfo.HeadFps = ConfigData.HeadFps;
            videoInfo.DeskFps = ConfigData.DeskFps;
        }
        /// <summary>
        /// 用来重新设置本地视频的位置，因为当左右模式拖动教师窗口会重置这个值
        /// </summary>
        /// <param name="remoteAnyChatId"></param>
        /// <param name="panel"></param>
        /// <param name="videoType"></param>
        /// <param name="localAnyChatId"></param>
        public static void RefreshLocalVideoPos(int remoteAnyChatId, Panel panel, VideoType videoType, int localAnyChatId)
        {
            // isHead is stored in PanelSet. Unlike the remote methods, it does not gate the
            // centered layout here.
            bool isHead = videoType == VideoType.TeacherHead || videoType == VideoType.StudentHead;
            int deviceId = 0;
            // A VideoType outside the four cases leaves deviceId at 0, and that 0 then goes into
            // both the SDK call and the key.
            switch (videoType)
            {
                case VideoType.StudentDesk:
                    deviceId = PubUtility.STUDENT_DESK;
                    break;
                case VideoType.TeacherHead:
                    deviceId = PubUtility.TEACHER_HEAD;
                    break;
                case VideoType.TeacherDesk:
                    deviceId = PubUtility.TEACHER_DESK;
                    break;
                case VideoType.StudentHead:
                    deviceId = PubUtility.STUDENT_HEAD;
                    break;
            }

            // At 720 pixels or taller, the video is drawn as a full-height 4:3 box centered
            // horizontally. A 1280x720 panel gives width 960 and left 160. A panel narrower than
            // that width gives a negative left.
            if (panel.Height >= 720)
            {
                int width = (int)(panel.Height / 0.75);
                int left = (panel.Width - width) / 2;
                // remoteAnyChatId selects whose video is drawn, while the PanelSet key below uses
                // localAnyChatId.
                AnyChatCoreSDK.SetVideoPosEx(remoteAnyChatId, panel.Handle, left, 0, width, panel.Height, deviceId, 0);
            }
            else
            {
                AnyChatCoreSDK.SetVideoPosEx(remoteAnyChatId, panel.Handle, 0, 0, panel.Width, panel.Height, deviceId, 0);
            }

            string key = $"{localAnyChatId}-{deviceId}";
            if (SystemSetting.PanelSet.ContainsKey(key))
            {
                SystemSetting.PanelSet.Remove(key);
            }
            PanelInfo info = new PanelInfo();
            info.Panel = panel;
            info.IsHead = isHead;
            SystemSetting.PanelSet.Add(key, info);
        }
        /// <summary>
        /// 用来刷新远程视频的位置，因为左右模式下拖动窗体会重置设置
        /// </summary>
        /// <param name="remoteAnyChatId"></param>
        /// <param name="type"></param>
        /// <param name="wnd"></param>
        public static void RefreshRemoteVideoPos(int remoteAnyChatId, VideoType type,Panel wnd)
        {
            // Same layout and PanelSet update as StartRemoteVideo, but it leaves the camera
            // request alone, so only the drawing window and rectangle are reapplied.
            bool isHead = type == VideoType.TeacherHead || type == VideoType.StudentHead;
            int deviceId = 0;
            switch (type)
            {
                case VideoType.StudentDesk:
                    deviceId = PubUtility.STUDENT_DESK;
                    break;
                case VideoType.TeacherHead:
                    deviceId = PubUtility.TEACHER_HEAD;
                    break;
                case VideoType.TeacherDesk:
                    deviceId = PubUtility.TEACHER_DESK;
                    break;
                case VideoType.StudentHead:
                    deviceId = PubUtility.STUDENT_HEAD;
                    break;
            }

            // Only head streams get the centered 4:3 box; desk streams always fill the panel, even
            // at 720 pixels or more.
            if (wnd.Height >= 720 && isHead != false)
            {
                int width = (int)(wnd.Height / 0.75);
                int left = (wnd.Width - width) / 2;
                AnyChatCoreSDK.SetVideoPosEx(remoteAnyChatId, wnd.Handle, left, 0, width, wnd.Height, deviceId, 0);
            }
            else
            {
                AnyChatCoreSDK.SetVideoPosEx(remoteAnyChatId, wnd.Handle, 0, 0, wnd.Width, wnd.Height, deviceId, 0);
            }
            
            // Keyed by the remote id, so EndRemoteVideo with the same id and type removes this
            // entry.
            string key = $"{remoteAnyChatId}-{deviceId}";
            if (SystemSetting.PanelSet.ContainsKey(key))
            {
                SystemSetting.PanelSet.Remove(key);
            }
            PanelInfo info = new PanelInfo();
            info.Panel = wnd;
            info.IsHead = isHead;
            SystemSetting.PanelSet.Add(key, info); 
        }

        public static void DataEncDec_CallBack(int dwUserId, int dwFlags, IntPtr lpInBuf, int dwInSize, IntPtr lpOutBuf, ref int lpOutSize, int lpUserValue)
        {
            
        }

        /// <summary>
        /// 用来处理视频回调数据的方法
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="buf"></param>
        /// <param name="len"></param>
        /// <param name="bitMap"></param>
        /// <param name="userValue"></param>
        public static void VideoData_CallBack(int userId, IntPtr buf, int len, AnyChatCoreSDK.BITMAPINFOHEADER bitMap, int userValue)
        {
            IntPtr panelHwd = new IntPtr(userValue);
        }

        /// <summary>
        /// 用来开启其他用户视频的方法
        /// </summary>
        /// <param name="remoteAnyChatId">远程用户ID</param>
        /// <param name="type">打开视频类型 参考VideoType</param>
        public static void StartRemoteVideo(int remoteAnyChatId, VideoType type, Panel wnd)
        {
            // The panel is placed and recorded in PanelSet before the camera request on the last
            // line.
            bool isHead = type == VideoType.TeacherHead || type == VideoType.StudentHead;
            int deviceId = 0;
            switch (type)
            {
                case VideoType.StudentDesk:
                    deviceId = PubUtility.STUDENT_DESK;
                    break;
                case VideoType.TeacherHead:
                    deviceId = PubUtility.TEACHER_HEAD;
                    break;
                case VideoType.TeacherDesk:
                    deviceId = PubUtility.TEACHER_DESK;
                    break;
                case VideoType.StudentHead:
                    deviceId = PubUtility.STUDENT_HEAD;
                    break;
            }
            // A 1600x900 panel for a head stream gets width 1200 (900 / 0.75) and left 200, so the
            // video is centered with bands on both sides.
            if (wnd.Height >= 720 && isHead != false)
            {
                int width = (int)(wnd.Height / 0.75);
                int left = (wnd.Width - width) / 2;
                AnyChatCoreSDK.SetVideoPosEx(remoteAnyChatId, wnd.Handle, left, 0, width, wnd.Height, deviceId, 0);
            }
            else
            {
                AnyChatCoreSDK.SetVideoPosEx(remoteAnyChatId, wnd.Handle, 0, 0, wnd.Width, wnd.Height, deviceId, 0);
            }
            string key = $"{remoteAnyChatId}-{deviceId}";
            if (SystemSetting.PanelSet.ContainsKey(key))
            {
                SystemSetting.PanelSet.Remove(key);
            }
            PanelInfo info = new PanelInfo();
            info.Panel = wnd;
            info.IsHead = isHead;
            SystemSetting.PanelSet.Add(key, info);                        
            // Unlike the local calls, which pass 0, the fourth argument repeats remoteAnyChatId.
            AnyChatCoreSDK.UserCameraControlEx(remoteAnyChatId, true, deviceId, remoteAnyChatId, String.Empty);
        }

        /// <summary>
        /// 用来关闭远端用户视频
        /// </summary>
        /// <param name="RemoteAnyChatId">远程用户</param>
        /// <param name="Type">视频类型 参考VideoType</param>
        public static void EndRemoteVideo(int RemoteAnyChatId, VideoType Type)
        {
            // Drops the PanelSet entry before closing the stream; a missing key is skipped.
            int deviceId = 0;
            switch (Type)
            {
                case VideoType.StudentDesk:
                    deviceId = PubUtility.STUDENT_DESK;
                    break;
                case VideoType.TeacherHead:
                    deviceId = PubUtility.TEACHER_HEAD;
                    break;
                case VideoType.TeacherDesk:
                    deviceId = PubUtility.TEACHER_DESK;
                    break;
                case VideoType.StudentHead:
                    deviceId = PubUtility.STUDENT_HEAD;
                    break;
            }
            string key = $"{RemoteAnyChatId}-{deviceId}";
            if (SystemSetting.PanelSet.ContainsKey(key))
            {
                SystemSetting.PanelSet.Remove(key);
            }
            AnyChatCoreSDK.UserCameraControlEx(RemoteAnyChatId, false, deviceId, RemoteAnyChatId, String.Empty);
        }

        /// <summary>
        /// 根据参数调整视频码流
        /// </summary>
        /// <param name="videoType">需要调整的视频类型</param>
        /// <param name="highBitRate">true 则调整为高码流，false调整为低码流</param>
        public static void SwitchVideo(VideoType videoType, bool highBitRate)
        {
            // Uses the bitrates parsed by the last start or restart, and both are 0 before any of
            // them ran. Only the bitrate and the keyframe interval are sent; resolution and fps
            // are left as they were.
            int bitRate = highBitRate ? (int)videoInfo.HighBitRate : (int)videoInfo.LowBitRate;
            int deviceId = 0;
            switch (videoType)
            {
                case VideoType.StudentDesk:
                    deviceId = PubUtility.STUDENT_DESK;
                    break;
                case VideoType.TeacherHead:
                    deviceId = PubUtility.TEACHER_HEAD;
                    break;
                case VideoType.TeacherDesk:
                    deviceId = PubUtility.TEACHER_DESK;
                    break;
                case VideoType.StudentHead:
                    deviceId = PubUtility.STUDENT_HEAD;
                    break;
            }
            // User id -1, as in the local start methods, so this changes the streams this client
            // sends rather than a remote user's.
            AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                                  (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_VIDEO_BITRATE,
                                  ref bitRate, 4);
            int keyframe = 1;//当前代码笔记只允许1秒关键帧
            AnyChatCoreSDK.SetUserStreamInfo(-1, deviceId,
                           (int)AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_KEYFRAME,
                           ref keyframe, 4);
        }

        /// <summary>
        /// 关闭本地的视频
        /// </summary>
        /// <param name="UserId">教师或学生的ID</param>
        /// <param name="RoomId">房间ID</param>
        /// <param name="Type">视频类型 参考VideoType</param>
        public static void EndVideo(int UserId, int RoomId, VideoType Type)
        {
            // The device comes from Type alone. This closes the local camera for it and leaves its
            // PanelSet entry in place.
            int deviceId = 0;
            switch (Type)
            {
                case VideoType.StudentDesk:
                    deviceId = PubUtility.STUDENT_DESK;
                    break;
                case VideoType.TeacherHead:
                    deviceId = PubUtility.TEACHER_HEAD;
                    break;
                case VideoType.TeacherDesk:
                    deviceId = PubUtility.TEACHER_DESK;
                    break;
                case VideoType.StudentHead:
                    deviceId = PubUtility.STUDENT_HEAD;
                    break;
            }
            AnyChatCoreSDK.UserCameraControlEx(-1, false, deviceId, 0, String.Empty);
        }

        /// <summary>
        /// 开始语音的方法
        /// </summary>
        /// <param name="AnyChatId">指定语音用户的ID</param>
        public static void StartAudio(int AnyChatId = -1)
        {
            // The default -1 is the same id the local calls in this class use.
            AnyChatCoreSDK.UserSpeakControl(AnyChatId, true);
        }

        /// <summary>
        /// 关闭语音的方法
        /// </summary>
        /// <param name="AnyChatId">指定用户ID</param>
        public static void EndAudio(int AnyChatId = -1)
        {
            AnyChatCoreSDK.UserSpeakControl(AnyChatId, false);
        }

        /// <summary>
        /// 枚举系统摄像头当前有哪些
        /// </summary>
        /// <returns></returns>
        public static string[] EnumerateCameras()
        {
            // Two calls are made. The first, with a null array, only fills cameraCount, and the
            // second fills one native string pointer per camera.
            string[] cameras = null;
            int cameraCount = 0;
            AnyChatCoreSDK.EnumVideoCapture(null, ref cameraCount);
            IntPtr[] videoDeviceArray = new IntPtr[cameraCount];
            cameras = new string[cameraCount];
            AnyChatCoreSDK.EnumVideoCapture(videoDeviceArray, ref cameraCount);
            for (int i = 0; i < cameraCount; i++)
            {
                IntPtr t = videoDeviceArray[i];
                // Each name is read as a fixed 100-byte block, decoded with Encoding.Default and
                // cut at the first NUL, so a name and its terminator must fit within 100 bytes.
                int len = 100;
                byte[] byteTostr = new byte[len];
                Marshal.Copy(t, byteTostr, 0, len);
                string s = Encoding.Default.GetString(byteTostr);
                s = s.Substring(0, s.IndexOf('\0'));
                cameras[i] = s;
            }
            return cameras;
        }
        /// <summary>
        /// 获取当前登录的用户 其中管理员（学生老师）是直接返回，游客则是返回用户量
        /// </summary>
        /// <returns></returns>
        public static List<User> GetUserList(out int visitorCount)
        {
            // Returns teachers and students with at most one entry per UserId; parents and
            // visitors only raise visitorCount.
            List<User> UserList = new List<User>();
            int Count = 0;
            visitorCount = 0;
            List<int> UserIdList = new List<int>();
            // Two calls are made: the first, with null, gets the count, and the second fills the
            // array sized from it.
            AnyChatCoreSDK.GetOnlineUser(null, ref Count);
            int[] ids = new int[Count];
            AnyChatCoreSDK.GetOnlineUser(ids, ref Count);

            //避免有人登陆了，但没有返回消息的情况，需要排序
            for (int i = 0; i < ids.Length - 1; i++)
            {
                // Selection sort, ascending: each pass finds the smallest id from i onward and
                // swaps it into place, so [7,3,5] becomes [3,5,7]. Sorting makes the first kept
                // entry for a repeated UserId the one with the smallest AnyChat id.
                int intMin = i;
                for (int j = i + 1; j < ids.Length; j++)
                {
                    if (ids[j] < ids[intMin])
                    {
                        intMin = j;
                    }
                }

                if (intMin != i)
                {
                    int tmp = ids[i];
                    ids[i] = ids[intMin];
                    ids[intMin] = tmp;
                }
            }
            foreach (int id in ids)
            {
                // Each id costs a name lookup and a parse, and a descriptor that does not start
                // with 0 ends the application inside GetRemoteUser.
                User user = GetRemoteUser(id);
                // Parents and visitors are counted and never listed, so they also bypass the
                // UserId check.
                if (user.UserType == UserType.Parent || user.UserType == UserType.Visitor)
                {
                    visitorCount++;//家长和游客只统计数量，名称不显示
                    continue;
                }
                // A UserId seen twice keeps only its first, lowest AnyChat id: AnyChat ids 5 and 9
                // that both carry UserId 12 give one entry with AnyChatId 5.
                if (!UserIdList.Contains(user.UserId))
                {
                    UserList.Add(user);
                    UserIdList.Add(user.UserId);
                }

            }
            return UserList;
        }

        /// <summary>
        /// 根据userId获取用户名
        /// </summary>
        /// <param name="m_UserID"></param>
        /// <returns></returns>
        public static string GetUserNameByID(int m_UserID)
        {
            // 255 bytes are reserved and passed as a reference to the first element, so native
            // code writes straight into the array, with the same 255 given as the limit.
            byte[] bName = new byte[255];

            AnyChatCoreSDK.GetUserName(m_UserID, ref bName[0], 255);
            return byteToString(bName);

        }
        //byte[]转换成字符串
        static string byteToString(byte[] byteStr)
        {

            string rs = "";
            try
            {
                // Decodes the whole buffer as GB18030. On an exception, the message goes to the
                // console and an empty string is returned.
                rs = System.Text.Encoding.GetEncoding("GB18030").GetString(byteStr, 0, byteStr.Length);
            }

            catch (Exception e)
            {
                Console.Write(e.Message);
            }

            return rs.TrimEnd('\0'); //后面是0或者null的数据，做过处理，可以去掉无效数据再进行转换

        }
    }
}
