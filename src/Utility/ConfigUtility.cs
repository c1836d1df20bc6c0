/*
 * Reads and writes camera names, a video quality level and three display flags in Config.ini in
 * the application's startup folder. It also maps each quality level to fixed resolution, bitrate
 * and frame-rate values, and decides whether the stored cameras match the ones currently
 * enumerated. ReadConfigData and WriteConfigData share the INI sections CamerasSet and Display,
 * and GetVideoSetByQuality fills in the transmission fields that the file does not hold.
 * IsSetupCameras reads the file, checks the names with CamerasAgreement against
 * ZalreVia.EnumerateCameras, and shows a modal camera dialog only on a mismatch. The quality list
 * serves both as ComboBox data and as the lookup table for quality names.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LanriLor.WebReference;
using LanriLor.UI.Common;

namespace LanriLor.Utility
{
    public static class ConfigUtility
    {
        /// <summary>
        /// 视频质量列表
        /// </summary>
        private static ComboBoxItem[] _videoQualitySetList = new ComboBoxItem[] 
                                                    { new ComboBoxItem((int)VideoQuality.FreeAdmission,"标清(免费)"),
                                                      new ComboBoxItem((int)VideoQuality.HighFreeAdmission,"高清(免费)"),
                                                      new ComboBoxItem((int)VideoQuality.High,"高清学习"),
                                                      new ComboBoxItem((int)VideoQuality.HighFluent,"高清流畅"),
                                                      new ComboBoxItem((int)VideoQuality.VeryHighFluent,"超清流畅")};

        /// <summary>
        /// 视频质量列表
        /// 为ComboBox控件提供数据源
        /// </summary>
        /// <returns></returns>
        public static ComboBoxItem[] GetVideoQualitySetList()
        {
            // Returns the shared static array itself, not a copy, so any change a caller makes to
            // its items also changes what GetVideoQualityName finds.
            return _videoQualitySetList;
        }

        /// <summary>
        /// 根据视频质量Int值获取视频质量文字描述
        /// </summary>
        /// <param name="videoQuality">视频质量Int值</param>
        /// <returns>视频质量文字描述</returns>
        public static string GetVideoQualityName(VideoQuality videoQuality)
        {
            int var = (int)videoQuality;

            // Searches the five list entries in order by integer value and returns on the first
            // match; a value with no entry, such as one cast from an out-of-range int, gets an
            // empty string rather than an exception.
            foreach (ComboBoxItem item in _videoQualitySetList)
            {
                if (var == item.Value)
                {
                    return item.Text;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 设备相关数据
        /// </summary>
        public struct CamerasData
        {
            /// <summary>
            /// 头像摄像头
            /// </summary>
            public string HeadCameras;

            /// <summary>
            /// 桌面摄像头
            /// </summary>
            public string DeskCameras;

            /// <summary>
            /// 头像摄像头是否可用
            /// </summary>
            public bool HeadCamerasAvailable;

            /// <summary>
            /// 桌面摄像头是否可用
            /// </summary>
            public bool DeskCamerasAvailable;
        }

        /// <summary>
        /// 视频质量与视频细节的关系
        /// </summary>
        public struct ConfigData
        {
            /// <summary>
            /// 头像摄像头
            /// </summary>
            public string HeadCameras;

            /// <summary>
            /// 桌面摄像头
            /// </summary>
            public string DeskCameras;

            /// <summary>
            /// 头像摄像头是否可用
            /// </summary>
            public bool HeadCamerasAvailable;

            /// <summary>
            /// 桌面摄像头是否可用
            /// </summary>
            public bool DeskCamerasAvailable;

            /// <summary>
            /// 视频质量等级
            /// </summary>
            public VideoQuality VideoQuality;

            /// <summary>
            /// 头像分辨率
            /// </summary>
            public string HeadResolution;

            /// <summary>
            /// 桌面分辨率
            /// </summary>
            public string DeskResolution;

            /// <summary>
            /// 头像摄像头的帧率
            /// </summary>
            public int HeadFps;

            /// <summary>
            /// 桌面摄像头的帧率
            /// </summary>
            public int DeskFps;

            /// <summary>
            /// 码率上限
            /// </summary>
            public string HighBitrate;

            /// <summary>
            /// 码率下限
            /// </summary>
            public string LowBitrate;

            /// <summary>
            /// 是否显示监控学生页面
            /// </summary>
            public bool DisplayLeft;

            /// <summary>
            /// 是否显示笔记页面
            /// </summary>
            public bool DisplayRight;

            /// <summary>
            /// 是否显示答题卡
            /// </summary>
            public bool DisplayButtom;
        }

        /// <summary>
        /// 分辨率类型
        /// </summary>
        public enum ResolutionType
        {
            Height = 0,
            Middle = 1,
            Low = 2,
        }

        public static ConfigData ReadConfigData()
        {
            // Declared without an initializer, so C# definite assignment requires every field to
            // be set before the struct is returned; a field added to ConfigData must also be
            // assigned in this method or it will not compile.
            ConfigData configData;

            //设置config文件
            string configFilePath = Application.StartupPath + "\\Config.ini";
            IniFile iniObj = new IniFile(configFilePath);

            //头像摄像头
            configData.HeadCameras = iniObj.GetString("CamerasSet", "HeadCameras", string.Empty);

            //桌面摄像头
            configData.DeskCameras = iniObj.GetString("CamerasSet", "DeskCameras", string.Empty);

            //是否显示监控页面
            configData.DisplayLeft = iniObj.GetBool("Display", "DisplayLeft", false);

            //是否显示笔记页面
            configData.DisplayRight = iniObj.GetBool("Display", "DisplayRight", false);

            //是否显示答题卡
            configData.DisplayButtom = iniObj.GetBool("Display", "DisplayButtom", false);

            //读取摄像头设置值（视频质量）
            int varTeacherVideoQuality = iniObj.GetInt("CamerasSet", "VideoQuality", 2);
            //对读取到的值进行有效性判断，如果不在正常范围（0-4）之内，则设置其为默认的2（高清学习）
            if (varTeacherVideoQuality < 0 || varTeacherVideoQuality > 4)
            {
                varTeacherVideoQuality = 2;
            }

            // Resolution, bitrate and frame rates are not stored in the INI file, so they are left
            // empty or zero here; within this class, GetVideoSetByQuality is where they are
            // derived from the quality level.
            configData.VideoQuality = (VideoQuality)varTeacherVideoQuality;
            configData.HeadResolution = string.Empty;
            configData.DeskResolution = string.Empty;
            configData.HighBitrate = string.Empty;
            configData.LowBitrate = string.Empty;
            configData.HeadFps = 0;
            configData.DeskFps = 0;

            // Availability is not read from the file: both cameras are reported as available
            // whatever the stored names are, and CamerasAgreement is what compares them with the
            // enumerated devices.
            configData.HeadCamerasAvailable = true;
            configData.DeskCamerasAvailable = true;

            return configData;
        }

        public static void WriteConfigData(ConfigData configData)
        {
            //设置config文件
            string configFilePath = Application.StartupPath + "\\Config.ini";
            IniFile iniObj = new IniFile(configFilePath);

            // Empty names are written as the literal NotSet; configData is a struct copy, so the
            // caller's value keeps its empty strings. On the next read NotSet is not empty, so
            // CamerasAgreement passes its first two checks and then fails at Contains unless a
            // device actually has that name.
            if (configData.HeadCameras == string.Empty)
            {
                configData.HeadCameras = "NotSet";
            }
            if (configData.DeskCameras == string.Empty)
            {
                configData.DeskCameras = "NotSet";
            }

            // Only these six fields are written; resolution, bitrate, frame rates and availability
            // flags in the argument are not stored.
            iniObj.WriteString("CamerasSet", "HeadCameras", configData.HeadCameras);
            iniObj.WriteString("CamerasSet", "DeskCameras", configData.DeskCameras);
            iniObj.WriteInt("CamerasSet", "VideoQuality", (int)configData.VideoQuality);
            iniObj.WriteBool("Display", "DisplayLeft", configData.DisplayLeft);
            iniObj.WriteBool("Display", "DisplayRight", configData.DisplayRight);
            iniObj.WriteBool("Display", "DisplayButtom", configData.DisplayButtom);
        }

        /// <summary>
        /// 验证摄像设备是否匹配
        /// </summary>
        /// <param name="configData"></param>
        /// <returns></returns>
        public static bool CamerasAgreement(ConfigData configData, string[] camerasList)
        {
            //当没有设置摄像头时
            if (string.IsNullOrEmpty(configData.HeadCameras))
            {
                // A null or empty name means no camera was chosen, so the setup counts as not
                // matching without looking at the device list.
                return false;
            }
            if (string.IsNullOrEmpty(configData.DeskCameras))
            {
                return false;
            }

            //当包含未安装或未配置的摄像头时
            if (!camerasList.Contains(configData.HeadCameras))
            {
                return false;
            }
            if (!camerasList.Contains(configData.DeskCameras))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 根据视频质量获取视频传输设定数据
        /// </summary>
        /// <param name="videoQuality">视频质量</param>
        /// <returns>视频传输设定数据</returns>
        public static ConfigData GetVideoSetByQuality(WebReference.VideoQuality videoQuality)
        {
            // new ConfigData() zeroes every field, so camera names stay null and all flags stay
            // false; a quality outside the five cases also leaves resolutions and bitrates null
            // and both frame rates 0.
            ConfigData configData = new ConfigData();

            switch (videoQuality)
            {
                // Each case sets resolutions as width X height text, bitrate bounds as text with a
                // K suffix and frame rates as ints; for example, HighFluent gives head 320X240 and
                // desk 1280X720 at 10 fps each, with bitrate between 150K and 1200K.
                case VideoQuality.FreeAdmission:
                    configData.HeadResolution = "160X120";
                    configData.DeskResolution = "640X480";
                    configData.HighBitrate = "300K";
                    configData.LowBitrate = "30K";
                    configData.HeadFps = 5;
                    configData.DeskFps = 5;
                    break;

                case VideoQuality.HighFreeAdmission:
                    configData.HeadResolution = "160X120";
                    configData.DeskResolution = "1280X720";
                    configData.HighBitrate = "300K";
                    configData.LowBitrate = "30K";
                    configData.HeadFps = 5;
                    // Compared with FreeAdmission, the desk frame rate drops from 5 to 2 while its
                    // resolution rises from 640X480 to 1280X720, and the bitrate bounds stay the
                    // same.
                    configData.DeskFps = 2;
                    break;

                case VideoQuality.High:
                    configData.HeadResolution = "320X240";
                    configData.DeskResolution = "1280X720";
                    configData.HighBitrate = "800K";
                    configData.LowBitrate = "100K";
                    configData.HeadFps = 5;
                    configData.DeskFps = 5;
                    break;

                case VideoQuality.HighFluent:
                    configData.HeadResolution = "320X240";
                    configData.DeskResolution = "1280X720";
                    configData.HighBitrate = "1200K";
                    configData.LowBitrate = "150K";
                    configData.HeadFps = 10;
                    configData.DeskFps = 10;
                    break;

                case VideoQuality.VeryHighFluent:
                    configData.HeadResolution = "320X240";
                    configData.DeskResolution = "1920X1080";
                    configData.HighBitrate = "1800K";
                    configData.LowBitrate = "150K";
                    configData.HeadFps = 10;
                    configData.DeskFps = 10;
                    break;
            }

            // Set after the switch so the quality is present even when no case matched.
            configData.VideoQuality = videoQuality;

            return configData;
        }

        /// <summary>
        /// 是否已设置摄像头和视频质量（弹出设置视频质量窗口，此方法用于教师端）
        /// </summary>
        /// <param name="configData"></param>
        /// <returns></returns>
        public static bool IsSetupCamerasAndVideoQuality(out ConfigData configData)
        {
            // The dialog is always shown; unlike IsSetupCameras, there is no check of the stored
            // configuration first.
            string[] camerasList = ZalreVia.EnumerateCameras();

            FrmSetVideo frmSetVedio = new FrmSetVideo(camerasList);
            frmSetVedio.ShowInTaskbar = false;
            DialogResult  dialogResult= frmSetVedio.ShowDialog();
            // The result is read before Dispose and is assigned whatever the dialog gives back, so
            // the out value is filled even when the user cancels; only a true return marks it as
            // confirmed.
            configData = frmSetVedio.GetSetupResult();
            frmSetVedio.Dispose();

            return dialogResult == DialogResult.OK;
        }

        /// <summary>
        /// 静默初始化摄像头
        /// </summary>
        /// <param name="camerasData"></param>
        /// <returns></returns>
        public static bool IsSetupCameras(out CamerasData camerasData)
        {
            ConfigData configData = ConfigUtility.ReadConfigData();

            // All four fields of the out struct are assigned before the early return, as C#
            // requires for out parameters, so a new CamerasData field must be set here too.
            camerasData.HeadCameras = configData.HeadCameras;
            camerasData.DeskCameras = configData.DeskCameras;

            camerasData.HeadCamerasAvailable = true;
            camerasData.DeskCamerasAvailable = true;

            string[] camerasList = ZalreVia.EnumerateCameras();

            // When both stored names are present in the enumerated list, no window is shown and
            // the names from Config.ini are returned with both flags true.
            if (CamerasAgreement(configData, camerasList))
            {
                return true;
            }

            FrmSetCameras frmSetCameras = new FrmSetCameras(camerasList, configData);
            System.Windows.Forms.DialogResult dig = frmSetCameras.ShowDialog();

            // On a mismatch, the dialog's result replaces camerasData entirely, including the
            // availability flags, whether or not the user confirmed.
            camerasData = frmSetCameras.GetCamerasSet();
            frmSetCameras.Dispose();

            // Only an OK close counts as set up; any other dialog result returns false.
            return dig == System.Windows.Forms.DialogResult.OK;
        }
    }
}
