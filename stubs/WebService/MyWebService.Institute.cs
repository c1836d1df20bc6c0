// Stand-in for the remote SOAP service MyWebService.asmx: training institutes, their groups and homework. The
// institute uploads one file per student ("{StudentName}{ext}") into an upload folder and completes the homework for
// a teacher; the teacher uploads corrected files the same way. Stored names get a 6-character time prefix
// ("HHmmss"), which the teacher's download (FrmHomework) drops again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services;
using LanriLor.WebReference;

namespace LanriLor.Stubs.WebService
{
    public partial class MyWebService
    {
        /// <summary>The institute's groups and all the institute's students.</summary>
        [WebMethod]
        public MultTrainingGroupResult GetTrainingGroupByInstituteId(int version, int instituteId)
        {
            return Read(version, s =>
            {
                UserRow institute = NeedUser(s, instituteId, Role.Institute);
                return new MultTrainingGroupResult
                {
                    TrainingGroupList = s.TrainingGroups.Where(g => g.InstituteId == institute.UserId).OrderBy(g => g.TrainingGroupId)
                        .Select(g => new TrainingGroup { TrainingGroupId = g.TrainingGroupId, Name = g.Name, StudentIdList = g.StudentIds.ToArray() }).ToArray(),
                    StudentList = s.Users.Where(u => u.Role == Role.Student && u.InstituteId == institute.UserId).Select(u => ToUser(s, u)).ToArray()
                };
            });
        }

        [WebMethod]
        public MultUserResult GetStudentListByInstituteId(int version, int instituteId)
        {
            return Read(version, s =>
            {
                UserRow institute = NeedUser(s, instituteId, Role.Institute);
                return new MultUserResult { UserList = s.Users.Where(u => u.Role == Role.Student && u.InstituteId == institute.UserId).Select(u => ToUser(s, u)).ToArray() };
            });
        }

        /// <summary>
        /// The institute's students become this roster (see ResolveStudents: unknown ones are found by Tel or
        /// registered); students left out leave the institute and its groups.
        /// </summary>
        [WebMethod]
        public Result SetTrainingStudent(int version, int instituteId, StudentRegisterInfo[] studentList)
        {
            return Change(version, s =>
            {
                UserRow institute = NeedUser(s, instituteId, Role.Institute);
                foreach (StudentRegisterInfo x in (studentList ?? new StudentRegisterInfo[0]).Where(x => x != null && x.StudentId != 0))
                {
                    UserRow u = s.User(x.StudentId);
                    if (u != null && u.InstituteId != 0 && u.InstituteId != institute.UserId)
                        Refuse(u.Name + " 是其他机构的学生！");
                }
                List<UserRow> students = ResolveStudents(s, studentList, institute.UserId);
                HashSet<int> keep = new HashSet<int>(students.Select(u => u.UserId));
                foreach (UserRow u in s.Users.Where(u => u.Role == Role.Student && u.InstituteId == institute.UserId && !keep.Contains(u.UserId)))
                    u.InstituteId = 0;
                foreach (UserRow u in students)
                    u.InstituteId = institute.UserId;
                foreach (TrainingGroupRow g in s.TrainingGroups.Where(g => g.InstituteId == institute.UserId))
                    g.StudentIds.RemoveAll(id => !keep.Contains(id));
                return new Result();
            });
        }

        [WebMethod]
        public IdResult AddTrainingGroupStudent(int version, int instituteId, string name, int[] studentIdList)
        {
            return Change(version, s =>
            {
                UserRow institute = NeedUser(s, instituteId, Role.Institute);
                List<int> members = CheckGroup(s, institute.UserId, 0, name, studentIdList);
                TrainingGroupRow group = new TrainingGroupRow { TrainingGroupId = s.NewId(), InstituteId = institute.UserId, Name = name.Trim(), StudentIds = members };
                s.TrainingGroups.Add(group);
                return new IdResult { Id = group.TrainingGroupId };
            });
        }

        [WebMethod]
        public Result UpdateTrainingGroupStudent(int version, int trainingGroupId, string name, int[] studentIdList)
        {
            return Change(version, s =>
            {
                TrainingGroupRow group = NeedGroup(s, trainingGroupId);
                List<int> members = CheckGroup(s, group.InstituteId, group.TrainingGroupId, name, studentIdList);
                group.Name = name.Trim();
                group.StudentIds = members;
                return new Result();
            });
        }

        [WebMethod]
        public Result DeleteTrainingGroup(int version, int trainingGroupId)
        {
            return Change(version, s =>
            {
                s.TrainingGroups.Remove(NeedGroup(s, trainingGroupId));
                return new Result();
            });
        }

        [WebMethod]
        public MultUserResult GetStudentListByGroupId(int version, int groupId)
        {
            return Read(version, s => new MultUserResult
            {
                UserList = NeedGroup(s, groupId).StudentIds.Select(id => s.User(id)).Where(u => u != null).Select(u => ToUser(s, u)).ToArray()
            });
        }

        [WebMethod]
        public MultHomeworkResult GetHomeworkListByTeacherId(int version, int teacherId)
        {
            return Read(version, s =>
            {
                UserRow teacher = NeedUser(s, teacherId, Role.Teacher);
                return new MultHomeworkResult { HomeworkList = s.Homeworks.Where(h => h.TeacherId == teacher.UserId).OrderByDescending(h => h.SubmitTime).Select(h => ToHomework(s, h, h.InstituteId)).ToArray() };
            });
        }

        [WebMethod]
        public MultHomeworkResult GetHomeworkListByInstituteId(int version, int instituteId)
        {
            return Read(version, s =>
            {
                UserRow institute = NeedUser(s, instituteId, Role.Institute);
                return new MultHomeworkResult { HomeworkList = s.Homeworks.Where(h => h.InstituteId == institute.UserId).OrderByDescending(h => h.SubmitTime).Select(h => ToHomework(s, h, h.TeacherId)).ToArray() };
            });
        }

        [WebMethod]
        public MultStudentHomeworkResult GetStudentHomeworkListByHomeworkId(int version, int homeworkId)
        {
            return Read(version, s => new MultStudentHomeworkResult
            {
                StudentHomeworkList = NeedHomework(s, homeworkId).Students.Select(x => new StudentHomework
                {
                    StudentId = x.StudentId, StudentName = x.StudentName, SubmitFilePath = x.SubmitFilePath, CorrectFilePath = x.CorrectFilePath
                }).ToArray()
            });
        }

        /// <summary>
        /// The institute hands in a group's homework to a teacher: one student homework per file of the upload folder,
        /// the file named after a student of the group.
        /// </summary>
        [WebMethod]
        public Result CompleteUploadHomework(int version, int groupId, int teacherId, int courseId, HomeworkType homeworkType, string folder, string homeworkName)
        {
            return Change(version, s =>
            {
                TrainingGroupRow group = NeedGroup(s, groupId);
                UserRow teacher = NeedUser(s, teacherId, Role.Teacher);
                if (!s.Courses.Any(c => c.CourseId == courseId))
                    Refuse("没有编号为 " + courseId + " 的科目！");
                if (string.IsNullOrWhiteSpace(homeworkName))
                    Refuse("作业名称不能为空！");
                string dir = NeedUploadFolder(s, folder);
                string[] files = Directory.GetFiles(dir);
                if (files.Length == 0)
                    Refuse("没有上传作业文件！");
                List<UserRow> students = group.StudentIds.Select(id => s.User(id)).Where(u => u != null).ToList();
                foreach (string file in files)
                {
                    if (!students.Any(u => u.Name == Path.GetFileNameWithoutExtension(file)))
                        Refuse(Path.GetFileNameWithoutExtension(file) + " 不是该分组的学生！");
                }
                HomeworkRow homework = new HomeworkRow
                {
                    HomeworkId = s.NewId(), InstituteId = group.InstituteId, TrainingGroupId = group.TrainingGroupId, TeacherId = teacher.UserId,
                    CourseId = courseId, Name = homeworkName.Trim(), HomeworkType = homeworkType.ToString(), SubmitTime = DateTime.Now
                };
                foreach (string file in files)
                {
                    UserRow student = students.First(u => u.Name == Path.GetFileNameWithoutExtension(file));
                    homework.Students.Add(new StudentHomeworkRow
                    {
                        StudentId = student.UserId, StudentName = student.Name,
                        SubmitFilePath = StoreHomeworkFile(homework.HomeworkId, "submit", file)
                    });
                }
                Directory.Delete(dir, true);
                s.Homeworks.Add(homework);
                return new Result();
            });
        }

        /// <summary>The teacher hands back corrected files, each named after a student of the homework.</summary>
        [WebMethod]
        public Result CompleteCorrectHomework(int version, int homeworkId, HomeworkType homeworkType, string folder)
        {
            return Change(version, s =>
            {
                HomeworkRow homework = NeedHomework(s, homeworkId);
                string dir = NeedUploadFolder(s, folder);
                string[] files = Directory.GetFiles(dir);
                if (files.Length == 0)
                    Refuse("没有上传批改文件！");
                foreach (string file in files)
                {
                    if (!homework.Students.Any(x => x.StudentName == Path.GetFileNameWithoutExtension(file)))
                        Refuse(Path.GetFileNameWithoutExtension(file) + " 没有交这份作业！");
                }
                foreach (string file in files)
                {
                    StudentHomeworkRow row = homework.Students.First(x => x.StudentName == Path.GetFileNameWithoutExtension(file));
                    row.CorrectFilePath = StoreHomeworkFile(homework.HomeworkId, "correct", file);
                }
                Directory.Delete(dir, true);
                return new Result();
            });
        }

        // ---- helpers ----

        /// <summary>A group name is needed and unique in its institute; members must be the institute's students.</summary>
        private static List<int> CheckGroup(State s, int instituteId, int groupId, string name, int[] studentIdList)
        {
            if (string.IsNullOrWhiteSpace(name))
                Refuse("分组名称不能为空！");
            if (s.TrainingGroups.Any(g => g.InstituteId == instituteId && g.TrainingGroupId != groupId && g.Name == name.Trim()))
                Refuse("分组 " + name.Trim() + " 已存在！");
            List<int> members = (studentIdList ?? new int[0]).Distinct().ToList();
            int stranger = members.FirstOrDefault(id => s.User(id) == null || s.User(id).Role != Role.Student || s.User(id).InstituteId != instituteId);
            if (stranger != 0)
                Refuse("编号为 " + stranger + " 的学生不是本机构的学生！");
            return members;
        }

        private static TrainingGroupRow NeedGroup(State s, int groupId)
        {
            TrainingGroupRow group = s.TrainingGroups.FirstOrDefault(g => g.TrainingGroupId == groupId);
            if (group == null)
                Refuse("没有编号为 " + groupId + " 的分组！");
            return group;
        }

        private static HomeworkRow NeedHomework(State s, int homeworkId)
        {
            HomeworkRow homework = s.Homeworks.FirstOrDefault(h => h.HomeworkId == homeworkId);
            if (homework == null)
                Refuse("没有编号为 " + homeworkId + " 的作业！");
            return homework;
        }

        /// <summary>homework/{id}/{kind}/{HHmmss}{file name}: the client drops the first 6 characters of the name.</summary>
        private static string StoreHomeworkFile(int homeworkId, string kind, string file)
        {
            return Service.WriteFile("homework/" + homeworkId + "/" + kind + "/" + DateTime.Now.ToString("HHmmss") + Path.GetFileName(file), File.ReadAllBytes(file));
        }

        /// <summary>CounselingName is the other side of the homework: the institute in the teacher's list, the teacher in the institute's.</summary>
        private static Homework ToHomework(State s, HomeworkRow h, int counselingId)
        {
            UserRow counseling = s.User(counselingId);
            return new Homework
            {
                HomeworkId = h.HomeworkId, CourseId = h.CourseId, Name = h.Name, SubmitTime = h.SubmitTime,
                CounselingName = counseling == null ? string.Empty : counseling.Name
            };
        }
    }
}
