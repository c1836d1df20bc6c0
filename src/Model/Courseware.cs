using System;
using System.Collections.Generic;

namespace LanriLor.Model
{
    /// <summary>
    /// 本地已下载的课件：各页图片文件的路径。
    /// </summary>
    public class CoursewareImage
    {
        public int CoursewareId;
        public int PageCount;
        public string Name;
        public string Content;
        public DateTime UploadTime;
        /// <summary>
        /// The list is created here, so callers can add page paths without a null check. An
        /// instance that was never filled has an empty list.
        /// </summary>
        public List<string> ImageFilePathList = new List<string>();
    }

    /// <summary>
    /// Courseware.xml 中记录的一个课件。
    /// </summary>
    public class XmlCourseware
    {
        public int TeacherCourseId;
        public DateTime UploadTime;
    }

    /// <summary>
    /// 课件上传（转换、上传、登记）的结果。
    /// </summary>
    public class UploadResult
    {
        public WebReference.Courseware Model;
        public bool Success;
        public string ErrorPrompt;
    }

    /// <summary>
    /// The dictionary starts empty and is never null. Success defaults to false, and ErrorPrompt
    /// stays null until it is set, so check Success before reading the list.
    /// </summary>
    public class DownloadAllCoursewareImageResult
    {
        public Dictionary<int, CoursewareImage> CoursewareImageList = new Dictionary<int, CoursewareImage>();
        public bool Success;
        public string ErrorPrompt;
    }

    /// <summary>
    /// CoursewareImage stays null unless it is assigned, even when Success is true. Callers should
    /// test it separately.
    /// </summary>
    public class DownloadSingleCoursewareImageResult
    {
        public CoursewareImage CoursewareImage;
        public bool Success;
        public string ErrorPrompt;
    }

    /// <summary>
    /// 课程的一个视频课件：老师端与学生端的本地文件路径。
    /// </summary>
    public class CoursewareVideo
    {
        public int CourseVideoId;
        public string Name;
        public string LocalPath;
        public string StuLocalPath;
    }

    /// <summary>
    /// The same rules hold as for the image result: the dictionary starts empty, and Success is
    /// false by default.
    /// </summary>
    public class DownloadAllVideoResult
    {
        public Dictionary<int, CoursewareVideo> VideoList = new Dictionary<int, CoursewareVideo>();
        public bool Success;
        public string ErrorPrompt;
    }
}
