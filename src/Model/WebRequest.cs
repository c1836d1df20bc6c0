namespace LanriLor.Model
{
    /// <summary>
    /// FrmWebRequest 中执行的网络请求的结果：是否被用户取消，以及失败时的提示。
    /// </summary>
    public class WebRequest
    {
        public bool IsAbort;
        public string ErrorPrompt;
    }
}
