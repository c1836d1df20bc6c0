using System;
using System.Drawing;
using LanriLor.WebReference;

namespace LanriLor.Model
{
    /// <summary>
    /// 课程列表中的一门课程及其当前（或下一次）课时，由 FrmMain 从 StartCourseLessons 填写，进入教室时使用。
    /// </summary>
    public class TeacherCourse
    {
        public int TeacherCourseId;
        public int RoomId;
        public int LessonsId;
        public int UserOnRoomId;
        public int WebSitId;
        public string Name;
        public string Content;
        /// <summary>
        /// This Image holds a GDI+ object. Whoever replaces or drops it should dispose the old one.
        /// </summary>
        public Image CourseImage;
        public string CourseImagePath;
        public int AuditCount;
        public int LessonsCount;
        public int Sequence;
        public DateTime StartTime;
        public DateTime EndTime;
        public bool IsOpen;
        public bool IsStop;
        public bool NoLessons;
        public bool IsWebSite;
    }

    /// <summary>
    /// 学生的课程：多出授课老师与学生对课程邀请的答复。
    /// </summary>
    public class StudentCourse : TeacherCourse
    {
        public string TeacherName;
        public Accepttype Accepttype;
    }
}
