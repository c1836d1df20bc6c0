/*
 * Exposes read-only, application-scoped settings through one shared instance. Each property reads
 * its value by name from the base indexer and casts it to its declared type, falling back to its
 * DefaultSettingValue when the config file has no entry.
 */
namespace LanriLor.Properties
{
    using System.Configuration;

    /// <summary>
    /// 应用程序设置（值在 LanriLor.exe.config 中）：Web 服务地址、文件网站地址与 AnyChat 服务器地址。
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that the indexer can be used from several threads.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("http://127.0.0.1:8081/MyWebService.asmx")]
        public string LanriLor_WebReference_MyWebService
        {
            get { return (string)this["LanriLor_WebReference_MyWebService"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8081/")]
        public string Website
        {
            get { return (string)this["Website"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("127.0.0.1")]
        public string AnyChatServer
        {
            get { return (string)this["AnyChatServer"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("8906")]
        public int AnyChatPort
        {
            // The settings base converts the default text "8906" to int before this cast runs.
            get { return (int)this["AnyChatPort"]; }
        }
    }
}
