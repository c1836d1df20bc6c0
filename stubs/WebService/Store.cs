// Stand-in for the remote web service's database and file store: every table the service's methods read or change,
// kept in one file (state.json in the working data folder), loaded at start and written after each change. The data
// folder is also the website root: stored files (head, course and certificate images, courseware pages, homework files,
// the upload folders of UploadFile) are GET-able at their path relative to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace LanriLor.Stubs.WebService
{
    public static class Store
    {
        public const string StateFileName = "state.json";

        private static readonly object _lock = new object();
        private static string _dataDir;
        private static State _state;

        public static string DataDir { get { return _dataDir; } }

        /// <summary>
        /// Loads DATA/state.json; without one, starts from the seed file and copies the seed's files (the folder
        /// beside it named like the seed without extension, e.g. seed/ for seed.json) into DATA.
        /// </summary>
        public static void Open(string dataDir, string seedFile)
        {
            _dataDir = dataDir;
            string stateFile = Path.Combine(dataDir, StateFileName);
            if (File.Exists(stateFile))
            {
                _state = JsonConvert.DeserializeObject<State>(File.ReadAllText(stateFile));
            }
            else
            {
                _state = JsonConvert.DeserializeObject<State>(File.ReadAllText(seedFile));
                string seedFiles = Path.Combine(Path.GetDirectoryName(seedFile), Path.GetFileNameWithoutExtension(seedFile));
                if (Directory.Exists(seedFiles))
                    CopyTree(seedFiles, dataDir);
                ShiftSeedLessons(_state, DateTime.Now);
            }
            _state.Normalise();
            Save();
        }

        /// <summary>
        /// The seed's timetable is written for its BaseDay: every lesson moves by whole days to today, so the seeded
        /// "today" lessons are always today; a lesson marked StartsNow starts at the current time (rounded down to
        /// 5 minutes), so it can be entered whenever the server starts; one starting before 06:00, where the teacher's
        /// timetable grid begins, lasts until 07:00 and shows cut at the grid's left edge.
        /// </summary>
        public static void ShiftSeedLessons(State state, DateTime now)
        {
            int days = (int)(now.Date - state.BaseDay.Date).TotalDays;
            foreach (LessonRow lesson in state.Lessons)
            {
                lesson.StartTime = lesson.StartTime.AddDays(days);
                if (lesson.StartsNow)
                {
                    lesson.StartTime = now.Date.AddMinutes((int)now.TimeOfDay.TotalMinutes / 5 * 5);
                    // an early start still reaches the grid (06:00 on): the lesson runs to 07:00 at least
                    DateTime gridEnd = now.Date.AddHours(7);
                    if (lesson.StartTime.AddMinutes(lesson.Minutes) < gridEnd)
                        lesson.Minutes = (int)(gridEnd - lesson.StartTime).TotalMinutes;
                    lesson.StartsNow = false;
                }
            }
            foreach (UserOnRoomRow row in state.UserOnRooms)
            {
                row.EnterTime = row.EnterTime.AddDays(days);
                if (row.LeaveTime.HasValue)
                    row.LeaveTime = row.LeaveTime.Value.AddDays(days);
            }
            foreach (HomeworkRow homework in state.Homeworks)
                homework.SubmitTime = homework.SubmitTime.AddDays(days);
            state.BaseDay = now.Date;
        }

        /// <summary>Runs a read or a change of the state under one lock; a change is written to disk at once.</summary>
        public static T Read<T>(Func<State, T> read)
        {
            lock (_lock)
            {
                return read(_state);
            }
        }

        public static T Change<T>(Func<State, T> change)
        {
            lock (_lock)
            {
                T result = change(_state);
                Save();
                return result;
            }
        }

        private static void Save()
        {
            string stateFile = Path.Combine(_dataDir, StateFileName);
            string temp = stateFile + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(_state, Formatting.Indented));
            if (File.Exists(stateFile))
                File.Delete(stateFile);
            File.Move(temp, stateFile);
        }

        /// <summary>Website path ("/a/b.png") to a file in the data folder; null for the state file or outside paths.</summary>
        public static string MapPath(string path)
        {
            string relative = path.Replace('\\', '/').TrimStart('/');
            if (relative.Length == 0 || relative.StartsWith(StateFileName, StringComparison.OrdinalIgnoreCase))
                return null;
            string full = Path.GetFullPath(Path.Combine(_dataDir, relative));
            if (!full.StartsWith(_dataDir.TrimEnd('/') + "/", StringComparison.Ordinal))
                return null;
            return full;
        }

        /// <summary>Folder of an upload key ("yyyy-MM-dd id", as UploadFile is given it), under uploads/.</summary>
        public static string UploadFolder(string folder)
        {
            string name = Path.GetFileName((folder ?? string.Empty).Replace('\\', '/').TrimEnd('/'));
            if (name.Length == 0 || name == "." || name == "..")
                return null;
            return Path.Combine(_dataDir, "uploads", name);
        }

        private static void CopyTree(string from, string to)
        {
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(Path.Combine(to, dir.Substring(from.Length + 1)));
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, Path.Combine(to, file.Substring(from.Length + 1)), true);
        }
    }

    /// <summary>The whole state file.</summary>
    public class State
    {
        public DateTime BaseDay;
        public int NextId = 1000;
        public string DefaultCourseImagePath = "images/course.png";
        public string DefaultHeadImagePath = "images/head.png";
        /// <summary>GetHelpTxt's text (the classroom's help window).</summary>
        public string HelpTxt = string.Empty;

        public List<GradeRow> Grades = new List<GradeRow>();
        public List<CourseRow> Courses = new List<CourseRow>();
        public List<NamedRow> Provinces = new List<NamedRow>();
        public List<NamedRow> Cities = new List<NamedRow>();
        public List<NamedRow> Districts = new List<NamedRow>();
        public List<NamedRow> Schools = new List<NamedRow>();
        public List<NamedRow> TeachIdentities = new List<NamedRow>();
        public List<NamedRow> ProfessionalTitles = new List<NamedRow>();
        public List<NamedRow> TeachingLanguages = new List<NamedRow>();
        public List<NamedRow> CourseNatures = new List<NamedRow>();

        public List<UserRow> Users = new List<UserRow>();
        public List<TeacherCourseRow> TeacherCourses = new List<TeacherCourseRow>();
        public List<LessonRow> Lessons = new List<LessonRow>();
        public List<UserOnRoomRow> UserOnRooms = new List<UserOnRoomRow>();
        public List<UploadRow> Uploads = new List<UploadRow>();
        public List<CoursewareRow> Coursewares = new List<CoursewareRow>();
        public List<VideoRow> Videos = new List<VideoRow>();
        public List<TrainingGroupRow> TrainingGroups = new List<TrainingGroupRow>();
        public List<HomeworkRow> Homeworks = new List<HomeworkRow>();

        /// <summary>Ids are unique across all tables: one counter, above every id in the file.</summary>
        public int NewId()
        {
            return NextId++;
        }

        public void Normalise()
        {
            foreach (UserRow user in Users)
            {
                if (user.Certificates == null) user.Certificates = new List<CertificateRow>();
                if (user.GradeCourses == null) user.GradeCourses = new List<GradeCourseRow>();
                if (user.CounselingCourseIds == null) user.CounselingCourseIds = new List<int>();
            }
            foreach (TeacherCourseRow course in TeacherCourses)
            {
                if (course.Students == null) course.Students = new List<CourseStudentRow>();
            }
            foreach (LessonRow lesson in Lessons)
            {
                if (lesson.StudentIds == null) lesson.StudentIds = new List<int>();
            }
            if (Videos == null) Videos = new List<VideoRow>();
            if (HelpTxt == null) HelpTxt = string.Empty;
            foreach (TrainingGroupRow group in TrainingGroups)
            {
                if (group.StudentIds == null) group.StudentIds = new List<int>();
            }
            foreach (HomeworkRow homework in Homeworks)
            {
                if (homework.Students == null) homework.Students = new List<StudentHomeworkRow>();
            }
        }

        public UserRow User(int userId)
        {
            return Users.FirstOrDefault(u => u.UserId == userId);
        }

        public TeacherCourseRow TeacherCourse(int teacherCourseId)
        {
            return TeacherCourses.FirstOrDefault(c => c.TeacherCourseId == teacherCourseId);
        }

        public LessonRow Lesson(int lessonsId)
        {
            return Lessons.FirstOrDefault(l => l.LessonsId == lessonsId);
        }

        /// <summary>A course's lessons in time order, numbered 1.. (the lesson's sequence).</summary>
        public List<LessonRow> LessonsOf(int teacherCourseId)
        {
            return Lessons.Where(l => l.TeacherCourseId == teacherCourseId).OrderBy(l => l.StartTime).ThenBy(l => l.LessonsId).ToList();
        }

        public int SequenceOf(LessonRow lesson)
        {
            return LessonsOf(lesson.TeacherCourseId).IndexOf(lesson) + 1;
        }
    }

    public class NamedRow
    {
        public int Id;
        public int ParentId;
        public string Name;
    }

    public class GradeRow
    {
        public int GradeId;
        public string Name;
        public int Level;
        public int ParentId;
    }

    public class CourseRow
    {
        public int CourseId;
        public string Name;
        /// <summary>The grades that teach this course.</summary>
        public List<int> GradeIds = new List<int>();
    }

    public static class Role
    {
        public const string Teacher = "Teacher";
        public const string Student = "Student";
        public const string Institute = "TrainingInstitute";
        public const string Visitor = "Visitor";
        public const string Parent = "Parent";
    }

    public class UserRow
    {
        public int UserId;
        /// <summary>Login account.</summary>
        public string Code;
        public string Password;
        /// <summary>UserType name: Teacher, Student, Visitor, Parent, TrainingInstitute.</summary>
        public string Role;
        public string Name;
        public string Sex;
        public string Tel;
        public string Address;
        public int ProvincesId;
        public int CityId;
        public int DistrictId;
        public int SchoolId;
        public string HeadImagePath;
        public int WebSiteId;
        public decimal SurplusCoinMoney;
        /// <summary>The institute a teacher or student belongs to (0: none).</summary>
        public int InstituteId;
        // Teacher details
        public int TeacherYear;
        public string TenureSchool;
        public int TeachIdentityId;
        public int ProfessionalTitlesId;
        public string SelfIntroduction;
        public string PersonalLabel;
        public bool IsOpen;
        public List<CertificateRow> Certificates = new List<CertificateRow>();
        public List<GradeCourseRow> GradeCourses = new List<GradeCourseRow>();
        /// <summary>Course ids (CourseRow) the teacher counsels.</summary>
        public List<int> CounselingCourseIds = new List<int>();
    }

    public class CertificateRow
    {
        public int TeacherCertificatesId;
        public string Name;
        public string ImagePath;
    }

    public class GradeCourseRow
    {
        public int GradeId;
        public int CourseId;
    }

    public class TeacherCourseRow
    {
        public int TeacherCourseId;
        public int TeacherId;
        public string Name;
        public string Content;
        public string CourseImagePath;
        public int GradeId;
        public int CourseId;
        public int TeachingLanguageId;
        public int CourseNatureId;
        public bool IsOpen;
        public bool IsStop;
        public bool IsWebSite;
        public int WebSiteId;
        /// <summary>Made by AddTempTeacherCourse and not saved yet.</summary>
        public bool IsTemp;
        public int AuditCount;
        public List<CourseStudentRow> Students = new List<CourseStudentRow>();
    }

    public class CourseStudentRow
    {
        public int StudentId;
        /// <summary>Accepttype name: Accept, Refuse, NoConfirm.</summary>
        public string AcceptType;
    }

    public class LessonRow
    {
        public int LessonsId;
        public int TeacherCourseId;
        public DateTime StartTime;
        public int Minutes;
        public bool IsAllStudent = true;
        public bool IsWebSite;
        public int WebSiteId;
        /// <summary>Students of the lesson when not IsAllStudent.</summary>
        public List<int> StudentIds = new List<int>();
        /// <summary>Room opened by the teacher (0: not opened yet).</summary>
        public int RoomId;
        /// <summary>VideoQuality name the teacher entered with.</summary>
        public string VideoQuality;
        /// <summary>Set by EndLessons.</summary>
        public bool IsEnd;
        /// <summary>Seed only: the lesson starts when the server first loads the seed.</summary>
        public bool StartsNow;

        [JsonIgnore]
        public DateTime EndTime { get { return StartTime.AddMinutes(Minutes); } }
    }

    public class UserOnRoomRow
    {
        public int UserOnRoomId;
        public int LessonsId;
        public int RoomId;
        public int UserId;
        public string OnRoomType;
        public string VideoQuality;
        public string ChargingType;
        public DateTime EnterTime;
        public DateTime? LeaveTime;
    }

    public class UploadRow
    {
        public int UploadTempFileId;
        public DateTime CreateTime;
    }

    public class CoursewareRow
    {
        public int CoursewareId;
        public int TeacherCourseId;
        public int TeacherId;
        public int WebSiteId;
        public string Name;
        public string Content;
        public int PageCount;
        public DateTime UploadTime;
        public string ImagePath;
    }

    public class VideoRow
    {
        public int CourseVideoId;
        public int TeacherCourseId;
        public string Name;
        /// <summary>Relative to the website root.</summary>
        public string VideoPath;
    }

    public class TrainingGroupRow
    {
        public int TrainingGroupId;
        public int InstituteId;
        public string Name;
        public List<int> StudentIds = new List<int>();
    }

    public class HomeworkRow
    {
        public int HomeworkId;
        public int InstituteId;
        public int TrainingGroupId;
        public int TeacherId;
        public int CourseId;
        public string Name;
        /// <summary>HomeworkType name.</summary>
        public string HomeworkType;
        public DateTime SubmitTime;
        public List<StudentHomeworkRow> Students = new List<StudentHomeworkRow>();
    }

    public class StudentHomeworkRow
    {
        public int StudentId;
        public string StudentName;
        public string SubmitFilePath;
        public string CorrectFilePath;
    }
}
