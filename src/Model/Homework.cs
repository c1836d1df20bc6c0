using System.Collections.Generic;
using LanriLor.WebReference;

namespace LanriLor.Model
{
    /// <summary>
    /// 待上传的一份作业文件（表格按属性名绑定列）。
    /// </summary>
    public class Homework
    {
        public string StudentName { get; set; }
        public string FilePath { get; set; }
        public HomeworkType HomeworkType { get; set; }
    }

    /// <summary>
    /// 老师所教的一个年级及其科目。
    /// </summary>
    public class GradeCourse
    {
        public int GradeId;
        /// <summary>
        /// The list is created here, so a grade with no courses has an empty list rather than null.
        /// </summary>
        public List<int> CourseIdList = new List<int>();
    }

    /// <summary>
    /// 从花名册或界面读到的学生资料。
    /// </summary>
    public class StudentInfo
    {
        public string Name;
        public string Sex;
        public string Tel;
    }
}
