/*
 * Helpers that the add and edit course pages run inside their web requests. One fetches a grade's
 * subject list from the web service. The other uploads a newly chosen course image and records its
 * folder on the course. Both return true on success and leave any failure reason in the request's
 * ErrorPrompt.
 */
using System;
using System.Collections.Generic;
using LanriLor.Utility;

namespace LanriLor.UI.Teacher
{
    /// <summary>
    /// 新建课程页与编辑课程框共用的课程数据请求（在 FrmWebRequest 的工作线程上运行）
    /// </summary>
    internal static class CourseDataUtility
    {
        /// <summary>
        /// 年级的学科；失败时 webRequest.ErrorPrompt 为原因
        /// </summary>
        public static bool GetCourseList(Model.WebRequest webRequest, int gradeId, Action<List<ComboBoxItem>> done)
        {
            try
            {
                // IsAbort is cleared before the call, so only an abort raised during this request
                // stops its exception from being reported.
                webRequest.IsAbort = false;
                WebReference.MyWebService ms = new WebReference.MyWebService();
                // done is called only when the fetch returns without throwing. On an exception the
                // caller's current list keeps its old value.
                done(WebUtility.GetCourseListByGradeId(ms, gradeId));
            }
            catch (Exception ex)
            {
                if (!webRequest.IsAbort)
                {
                    webRequest.ErrorPrompt = ex.Message;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 有新图片时上传（文件名为课程编号），并在课程上记下上传文件夹。
        /// 上传失败时 WebUtility 已提示，ErrorPrompt 留空。
        /// </summary>
        public static bool UploadCourseImage(Model.WebRequest webRequest, WebReference.TeacherCourse teacherCourse, string imageFile)
        {
            if (imageFile == null)
            {
                // A null file means no new image was chosen. That counts as success and leaves the
                // course untouched.
                return true;
            }
            string uploadPath;
            if (!WebUtility.UploadImage(teacherCourse.TeacherCourseId, imageFile, out uploadPath))
            {
                webRequest.ErrorPrompt = null;
                return false;
            }
            // These fields are set only after a successful upload, so a failed upload leaves the
            // course as it was.
            teacherCourse.IsUploadImage = true;
            teacherCourse.UploadImagePath = uploadPath;
            return true;
        }
    }
}
