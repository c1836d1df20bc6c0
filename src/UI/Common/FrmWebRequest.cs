/*
 * Runs a caller-supplied request on a background thread once the dialog is shown and turns the
 * outcome into the dialog result. SetEven must come before ShowDialog, because the Shown handler
 * starts the worker that reads the request delegate. The worker posts its result to the UI thread
 * with BeginInvoke, and cancel also runs on that thread, so _isCancel needs no locking. Cancel
 * notifies the caller, aborts the worker and closes with Abort.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using LanriLor.Properties;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 网络请求等待框：在后台线程执行请求，可取消。
    /// ShowDialog 返回 OK（请求返回 true）、No（请求返回 false）、Abort（用户取消）。
    /// </summary>
    public class FrmWebRequest : Form
    {
        /// <summary>
        /// 请求方法，返回是否成功
        /// </summary>
        public delegate bool WebRequestEven();

        /// <summary>
        /// 取消时通知请求方
        /// </summary>
        public delegate void CancelEven();

        private WebRequestEven _webRequestEven;

        private CancelEven _cancelEven;

        private Thread _thread;

        /// <summary>
        /// Set once by cancel; RequestComplete checks it, so a result posted before the abort
        /// cannot replace Abort with OK or No.
        /// </summary>
        private bool _isCancel;

        private IContainer components;

        private Label lbPrompt;

        private Button btnCancel;

        public FrmWebRequest()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 设置请求方法与取消方法，ShowDialog 前调用
        /// </summary>
        public void SetEven(WebRequestEven webRequestEven, CancelEven cancelEven)
        {
            this._webRequestEven = webRequestEven;
            this._cancelEven = cancelEven;
        }

        /// <summary>
        /// 窗口显示后开始请求
        /// </summary>
        private void FrmWebRequest_Shown(object sender, EventArgs e)
        {
            // Starting on Shown means the form already has a window handle, which BeginInvoke in
            // Request needs.
            this._thread = new Thread(new ThreadStart(this.Request));
            // A background thread does not keep the process running if the request never returns.
            this._thread.IsBackground = true;
            this._thread.Start();
        }

        /// <summary>
        /// 后台线程：执行请求，完成后回到界面线程关闭窗口
        /// </summary>
        private void Request()
        {
            bool success = false;
            try
            {
                // A null request delegate counts as failure and ends as No.
                success = this._webRequestEven != null && this._webRequestEven();
            }
            catch (ThreadAbortException)
            {
                // 取消时由 btnCancel_Click 终止线程，结果已是 Abort
                Thread.ResetAbort();
                return;
            }
            catch (Exception)
            {
                // Any other exception is swallowed and reported as No, the same as a false return.
                success = false;
            }
            try
            {
                this.BeginInvoke(new Action<bool>(this.RequestComplete), success);
            }
            catch (InvalidOperationException)
            {
                // 窗口已关闭
            }
        }

        private void RequestComplete(bool success)
        {
            if (this._isCancel)
            {
                return;
            }
            this.DialogResult = success ? DialogResult.OK : DialogResult.No;
        }

        /// <summary>
        /// 取消：先通知请求方，再终止请求线程
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (this._isCancel)
            {
                return;
            }
            this._isCancel = true;
            if (this._cancelEven != null)
            {
                // The cancel delegate runs on the UI thread before the abort, while the worker may
                // still be inside the request.
                this._cancelEven();
            }
            if (this._thread != null && this._thread.IsAlive)
            {
                try
                {
                    this._thread.Abort();
                }
                catch (Exception)
                {
                }
            }
            this.DialogResult = DialogResult.Abort;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbPrompt = new Label();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // lbPrompt
            this.lbPrompt.BackColor = Color.Transparent;
            this.lbPrompt.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbPrompt.ForeColor = Color.White;
            this.lbPrompt.Location = new Point(20, 25);
            this.lbPrompt.Name = "lbPrompt";
            this.lbPrompt.Size = new Size(260, 30);
            this.lbPrompt.TabIndex = 0;
            this.lbPrompt.Text = "正在请求数据，请稍候...";
            this.lbPrompt.TextAlign = ContentAlignment.MiddleCenter;
            // btnCancel
            this.btnCancel.BackColor = Color.FromArgb(63, 65, 72);
            this.btnCancel.BackgroundImage = Resources.Common_Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(88, 83);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(125, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // FrmWebRequest
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.BackgroundImage = Resources.Common_SmallBackground;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(300, 140);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lbPrompt);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmWebRequest";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "请稍候";
            this.Shown += new EventHandler(this.FrmWebRequest_Shown);
            this.ResumeLayout(false);
        }
    }
}
