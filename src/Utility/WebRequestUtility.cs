/*
 * Runs one service call behind the FrmWebRequest wait dialog and reports failures to the user. A
 * page passes Run a method that calls Call with the page's own request object. Call executes the
 * service call, checks the answer and hands it to done. Run shows the dialog, turns the dialog
 * result into true or false, and shows ErrorPrompt on failure. The shared request object carries
 * the cancel flag and the error text between the two.
 */
using System;
using System.Windows.Forms;
using LanriLor.UI.Common;
using LanriLor.WebReference;

namespace LanriLor.Utility
{
    /// <summary>
    /// 页面的 Web 请求：在 FrmWebRequest 中运行一次服务调用，失败时提示。
    /// </summary>
    public static class WebRequestUtility
    {
        /// <summary>
        /// 调用服务（在 FrmWebRequest 的工作线程上）：成功且版本为当前时把结果交给 done 并返回 true；
        /// 否则 webRequest.ErrorPrompt 为失败原因（用户取消后不写）。
        /// </summary>
        public static bool Call<T>(Model.WebRequest webRequest, Func<MyWebService, T> call, Action<T> done) where T : Result
        {
            try
            {
                // Cleared for each call so that a cancel from an earlier request does not hide
                // this call's error.
                webRequest.IsAbort = false;
                T result = call(new MyWebService());
                if (!WebUtility.Check(webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
                if (done != null)
                {
                    done(result);
                }
            }
            catch (Exception ex)
            {
                // After a cancel, the exception is not recorded as an error to show.
                if (!webRequest.IsAbort)
                {
                    webRequest.ErrorPrompt = ex.Message;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 在“请稍候”框中运行请求。返回 true 仅当请求成功；请求失败时提示 ErrorPrompt（如有），
        /// 用户取消时不提示。
        /// </summary>
        public static bool Run(Model.WebRequest webRequest, FrmWebRequest.WebRequestEven webRequestEven)
        {
            // Cleared so that a message from the previous request is never shown again.
            webRequest.ErrorPrompt = null;
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(webRequestEven, () => webRequest.IsAbort = true);
            DialogResult dr = frmWebRequest.ShowDialog();
            frmWebRequest.Dispose();
            // Only OK counts as success. Every other result returns false, and only No shows the
            // prompt.
            if (dr == DialogResult.No && webRequest.ErrorPrompt != null)
            {
                MessageBox.Show(webRequest.ErrorPrompt);
            }
            return dr == DialogResult.OK;
        }
    }
}
