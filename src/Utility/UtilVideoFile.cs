/*
 * Downloads every video of a course into a local folder on a background thread and reports the
 * local paths through a callback. GetVideoByTeacherCourseId stops any running download, clears the
 * stop flag and starts a thread. That thread asks the service for the video list, skips files
 * already on disk, and streams the rest to a temporary file before renaming it. ThreadAbort sets
 * the volatile _isAbort flag on the calling thread, and the download reads it before each video
 * and after each block read. Once the flag is set, the thread ends without calling back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using LanriLor.Model;
using LanriLor.WebReference;

namespace LanriLor.Utility
{
    /// <summary>
    /// 课程视频下载：进入教室后在后台线程取课程的视频列表（GetVideoListByCourseId），
    /// 把本地没有的视频从网站下载到 Video\课程ID 文件夹，完成后在该线程上回调 DownloadAllVideoEnd。
    /// 一个实例同时只做一次下载，ThreadAbort 停止正在进行的下载（离开教室时）。
    /// </summary>
    public class UtilVideoFile
    {
        /// <summary>
        /// 视频文件夹（程序目录下）
        /// </summary>
        private const string VIDEODIRECTORYNAME = "Video";

        /// <summary>
        /// 65,536 bytes per read and write.
        /// </summary>
        private const int BUFFERSIZE = 64 * 1024;

        private Thread _downloadThread;

        /// <summary>
        /// Written on the caller's thread and read on the download thread; volatile makes each read
        /// see the latest write.
        /// </summary>
        private volatile bool _isAbort;

        private delegate void PromptRefresh();

        public delegate void DownloadAllVideoEnd(DownloadAllVideoResult result);

        /// <summary>
        /// 开始下载课程的全部视频
        /// </summary>
        /// <param name="isTeacher">老师端填 LocalPath，学生端填 StuLocalPath（均为本机下载后的路径）</param>
        /// <param name="teacherCourseId">课程ID</param>
        /// <param name="prompt">下载中显示的提示标签（可为null）</param>
        /// <param name="downloadAllVideoEndEvent">下载结束回调（在后台线程上调用）</param>
        public void GetVideoByTeacherCourseId(bool isTeacher, int teacherCourseId, Label prompt, DownloadAllVideoEnd downloadAllVideoEndEvent)
        {
            // Stopping first ends any earlier download. The flag is cleared only afterwards;
            // otherwise the new thread would see the stop request and quit at once.
            ThreadAbort();
            _isAbort = false;
            _downloadThread = new Thread(() => DownloadAllVideo(isTeacher, teacherCourseId, prompt, downloadAllVideoEndEvent));
            // A background thread does not keep the process running once the forms have closed.
            _downloadThread.IsBackground = true;
            _downloadThread.Name = "UtilVideoFile";
            _downloadThread.Start();
        }

        /// <summary>
        /// 停止正在进行的下载；未完成的文件被删除，不再回调
        /// </summary>
        public void ThreadAbort()
        {
            _isAbort = true;
            // The field is cleared before waiting, so a later call never joins the same thread
            // again.
            Thread thread = _downloadThread;
            _downloadThread = null;
            // Skips the wait when called on the download thread itself, for example from the end
            // callback, since a thread cannot wait for its own end.
            if (thread != null && thread.IsAlive && thread != Thread.CurrentThread)
            {
                // 下载循环每读一块检查一次 _isAbort；网络阻塞时最多等 2 秒
                thread.Join(2000);
            }
        }

        private void DownloadAllVideo(bool isTeacher, int teacherCourseId, Label prompt, DownloadAllVideoEnd downloadAllVideoEndEvent)
        {
            DownloadAllVideoResult result = new DownloadAllVideoResult();
            try
            {
                MultCourseVideoResult videoResult;
                using (MyWebService webService = new MyWebService())
                {
                    videoResult = webService.GetVideoListByCourseId(0, teacherCourseId);
                }
                // The version check comes first, so an outdated client gets the old-version prompt
                // even when the answer also reports failure.
                if (!videoResult.IsCurrentVersion)
                {
                    result.ErrorPrompt = PubUtility.OldVersionPrompt;
                }
                else if (!videoResult.IsSuccess)
                {
                    result.ErrorPrompt = videoResult.ErrorPrompt;
                }
                else
                {
                    CourseVideo[] videoList = videoResult.VideoList ?? new CourseVideo[0];
                    // Example: course 12 gives <startup folder>\Video\12. CreateDirectory does
                    // nothing when the folder already exists.
                    string folderPath = Path.Combine(Path.Combine(Application.StartupPath, VIDEODIRECTORYNAME), teacherCourseId.ToString());
                    Directory.CreateDirectory(folderPath);
                    for (int i = 0; i < videoList.Length; i++)
                    {
                        // A stop request between videos ends the thread without hiding the prompt
                        // or calling back.
                        if (_isAbort)
                        {
                            return;
                        }
                        CourseVideo video = videoList[i];
                        string localPath = Path.Combine(folderPath, GetLocalFileName(video));
                        // Files already on disk are not downloaded again, but they still enter the
                        // result with their local path.
                        if (!File.Exists(localPath))
                        {
                            // Example: the third of five videos shows (3/5).
                            SetPrompt(prompt, true, "正在下载视频(" + (i + 1) + "/" + videoList.Length + ")...");
                            // A VideoPath of \files\a.mp4 becomes files/a.mp4 appended to
                            // PubUtility.website. DownloadFile returns false only after a stop
                            // request, so this return also skips the callback.
                            if (!DownloadFile(PubUtility.website + video.VideoPath.Replace("\\", "/").TrimStart('/'), localPath))
                            {
                                return;
                            }
                        }
                        CoursewareVideo coursewareVideo = new CoursewareVideo();
                        coursewareVideo.CourseVideoId = video.CourseVideoId;
                        coursewareVideo.Name = video.Name;
                        if (isTeacher)
                        {
                            coursewareVideo.LocalPath = localPath;
                        }
                        else
                        {
                            coursewareVideo.StuLocalPath = localPath;
                        }
                        // Each entry is stored under its CourseVideoId.
                        result.VideoList[video.CourseVideoId] = coursewareVideo;
                    }
                    result.Success = true;
                }
            }
            catch (Exception ex)
            {
                // An exception raised after a stop request ends the thread quietly. Any other
                // exception becomes a failed result whose prompt includes the exception message.
                if (_isAbort)
                {
                    return;
                }
                result.Success = false;
                result.ErrorPrompt = "视频下载失败：" + ex.Message;
            }
            // Reached on success, on a service error and on an exception, so in each of these
            // cases the prompt is hidden before the callback runs.
            SetPrompt(prompt, false, null);
            if (!_isAbort && downloadAllVideoEndEvent != null)
            {
                downloadAllVideoEndEvent(result);
            }
        }

        /// <summary>
        /// 本地文件名：视频ID加网站文件的扩展名（同一课程的视频名称可能重复）
        /// </summary>
        private static string GetLocalFileName(CourseVideo video)
        {
            // Example: video 7 with the path \v\lesson.mp4 gets the local name 7.mp4.
            string extension = Path.GetExtension(video.VideoPath.Replace("\\", "/"));
            return video.CourseVideoId + extension;
        }

        /// <summary>
        /// 先下载到临时文件，完整后再改名；停止时删除临时文件并返回 false
        /// </summary>
        private bool DownloadFile(string url, string localPath)
        {
            // Example: 7.mp4 is first written as 7.mp4.download, so an interrupted download never
            // leaves a file that the File.Exists check would take as complete. FileMode.Create
            // truncates any temp file left over from an earlier run.
            string tempPath = localPath + ".download";
            HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(url);
            using (WebResponse response = request.GetResponse())
            using (Stream input = response.GetResponseStream())
            using (FileStream output = new FileStream(tempPath, FileMode.Create, FileAccess.Write))
            {
                byte[] buffer = new byte[BUFFERSIZE];
                int count;
                while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // The stop flag is checked after each read, so a stopped download writes no
                    // further block.
                    if (_isAbort)
                    {
                        break;
                    }
                    output.Write(buffer, 0, count);
                }
            }
            // The using blocks have closed both streams by this point, so the temp file can be
            // deleted or renamed.
            if (_isAbort)
            {
                File.Delete(tempPath);
                return false;
            }
            File.Move(tempPath, localPath);
            return true;
        }

        private void SetPrompt(Label prompt, bool visible, string text)
        {
            // Nothing is posted when there is no label, when the label is disposed, or when it has
            // no window handle yet.
            if (prompt == null || prompt.IsDisposed || !prompt.IsHandleCreated)
            {
                return;
            }
            try
            {
                // BeginInvoke queues the update on the label's UI thread and returns without
                // waiting, so the download does not wait on the UI.
                prompt.BeginInvoke(new PromptRefresh(() =>
                {
                    // A null text keeps the current text; that is how the prompt is hidden.
                    if (text != null)
                    {
                        prompt.Text = text;
                    }
                    prompt.Visible = visible;
                }));
            }
            catch (InvalidOperationException)
            {
                // 窗体已关闭
            }
        }
    }
}
