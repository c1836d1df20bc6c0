/*
 * Holds one student's id and name for the group grids and lists, and shows the name wherever the
 * object is turned into text.
 */
namespace LanriLor.UI.TrainingInstitute
{
    /// <summary>
    /// 组别中的一个学生（组别管理、添加组别、修改组别的表格按属性绑定）
    /// </summary>
    public class Student
    {
        /// <summary>
        /// 学生编号
        /// </summary>
        public int StudentId { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }

        public Student()
        {
        }

        /// <summary>
        /// Fills both properties, whereas the parameterless constructor leaves StudentId at 0 and
        /// Name null.
        /// </summary>
        public Student(int studentId, string name)
        {
            StudentId = studentId;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
