// Stand-in for the AnyChat SDK's constants: the notification message numbers it posts to the window given to InitSDK
// (WM_GV = WM_USER + 200; the classrooms' WndProc use the numbers 1225..1231 and 1265 directly) and the SDK option ids
// that callers pass to SetSDKOption.
namespace ANYCHATAPI
{
    public class CoreConfig
    {
        public const int WM_GV = 0x0400 + 200;

        public enum AnyChatNotifyMessage
        {
            WM_GV_CONNECT = WM_GV + 1,          // wParam 1 = connected; lParam error code (0 = ok)
            WM_GV_LOGINSYSTEM = WM_GV + 2,      // wParam own user id; lParam error code
            WM_GV_ENTERROOM = WM_GV + 3,        // wParam room id; lParam error code
            WM_GV_MICSTATE = WM_GV + 4,
            WM_GV_USERATROOM = WM_GV + 5,       // wParam user id; lParam 1 = entered, 0 = left
            WM_GV_LINKCLOSE = WM_GV + 6,        // wParam reason; lParam error code
            WM_GV_ONLINEUSER = WM_GV + 7,       // wParam number of other users; lParam room id
            WM_GV_LOGINMESSAGE = WM_GV + 8,
            WM_GV_CAMERASTATE = WM_GV + 11,
            WM_GV_CHATMODE = WM_GV + 12,
            WM_GV_CONNECTSTATE = WM_GV + 14,
            WM_GV_INBUFSIZECHANGE = WM_GV + 15,
            WM_GV_FRIENDSTATUS = WM_GV + 17,
            WM_GV_PRIVATEREQUEST = WM_GV + 21,
            WM_GV_PRIVATEECHO = WM_GV + 22,
            WM_GV_PRIVATEEXIT = WM_GV + 23,
            WM_GV_SDKWARNING = WM_GV + 41,      // the link to the server broke (followed by WM_GV_LINKCLOSE)
        }
    }

    /// <summary>
    /// SDK option ids for SetSDKOption.
    /// </summary>
    public enum BRAC_SO
    {
        BRAC_SO_CORESDK_PATH = 20,
        BRAC_SO_CLOUD_APPGUID = 300,
    }
}
