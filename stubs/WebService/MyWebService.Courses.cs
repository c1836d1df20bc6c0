// Stand-in for the remote SOAP service MyWebService.asmx: teacher courses, their students (with the students'
// accept state) and lessons (time table, current lesson, history). A lesson's sequence is its place in its
// course's lessons ordered by start time; it "is started" once its start time has come; it is over once
// EndLessons closed it or its end time has passed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using LanriLor.WebReference;

namespace LanriLor.Stubs.WebService
{
    public partial class MyWebService
    {
        /// <summary>The teacher's own courses, each with its current or next lesson.</summary>
        [WebMethod]
        public MultStartCourseLessonsResult GetCourseListByTeacherId(int version, int teacherId)
        {
            return Read(version, s =>
            {
                UserRow teacher = NeedUser(s, teacherId, Role.Teacher);
                DateTime now = DateTime.Now;
                return new MultStartCourseLessonsResult
                {
                    StartCourseLessonsList = OwnCourses(s, teacher.UserId)
                        .Select(c => ToStartCourseLessons(s, c, CurrentLesson(s, c, 0, now), Accepttype.Accept)).ToArray()
                };
            });
        }

        /// <summary>
        /// The courses a student is on (not refused) that still have a lesson for the student. A visitor or parent
        /// audits: he sees every open course that has a lesson left.
        /// </summary>
        [WebMethod]
        public MultStartCourseLessonsResult GetCourseListByStudentId(int version, int studentId)
        {
            return Read(version, s =>
            {
                UserRow student = NeedUser(s, studentId, null);
                bool audits = IsAuditor(student);
                if (!audits && student.Role != Role.Student)
                    Refuse("没有编号为 " + studentId + " 的学生！");
                DateTime now = DateTime.Now;
                List<StartCourseLessons> list = new List<StartCourseLessons>();
                foreach (TeacherCourseRow course in s.TeacherCourses.Where(c => !c.IsTemp && !c.IsWebSite))
                {
                    CourseStudentRow member = course.Students.FirstOrDefault(x => x.StudentId == student.UserId);
                    if (audits)
                    {
                        if (!course.IsOpen)
                            continue;
                        member = new CourseStudentRow { StudentId = student.UserId, AcceptType = Accepttype.Accept.ToString() };
                    }
                    if (member == null || member.AcceptType == Accepttype.Refuse.ToString())
                        continue;
                    LessonRow lesson = CurrentLesson(s, course, audits ? 0 : student.UserId, now);
                    if (lesson != null)
                        list.Add(ToStartCourseLessons(s, course, lesson, ParseAccept(member.AcceptType)));
                }
                return new MultStartCourseLessonsResult { StartCourseLessonsList = list.OrderBy(x => x.CurrentDateTime).ToArray() };
            });
        }

        /// <summary>The time table from today: the teacher's courses, lessons, per-student lessons and students.</summary>
        [WebMethod]
        public MultTeacherCourseAndTimeResult GetCourseTimeByTeacherId(int version, int teacherId)
        {
            return Read(version, s =>
            {
                UserRow teacher = NeedUser(s, teacherId, Role.Teacher);
                DateTime today = DateTime.Today;
                DateTime end = new DateTime(today.Year, today.Month, 1).AddMonths(12);
                List<TeacherCourseRow> courses = OwnCourses(s, teacher.UserId);
                HashSet<int> courseIds = new HashSet<int>(s.TeacherCourses.Where(c => c.TeacherId == teacher.UserId && !c.IsTemp).Select(c => c.TeacherCourseId));
                List<LessonRow> lessons = s.Lessons.Where(l => courseIds.Contains(l.TeacherCourseId) && l.StartTime >= today && l.StartTime < end)
                    .OrderBy(l => l.StartTime).ToList();
                HashSet<int> studentIds = new HashSet<int>(courses.SelectMany(c => c.Students).Where(x => x.AcceptType != Accepttype.Refuse.ToString()).Select(x => x.StudentId));
                return new MultTeacherCourseAndTimeResult
                {
                    Today = today,
                    TeacherCourseList = courses.Select(c => ToTeacherCourse(c)).ToArray(),
                    LessonsList = lessons.Select(l => ToLessons(l)).ToArray(),
                    StudentLessonsList = lessons.Where(l => !l.IsAllStudent)
                        .SelectMany(l => l.StudentIds.Select(id => new StudentLessons { LessonsId = l.LessonsId, StudentId = id })).ToArray(),
                    StudentList = s.Users.Where(u => studentIds.Contains(u.UserId)).Select(u => ToUser(s, u)).ToArray()
                };
            });
        }

        /// <summary>The student's accepted courses and their lessons for the student from the first of this month on.</summary>
        [WebMethod]
        public MultStudentCourseAndTimeResult GetCourseTimeByStudentId(int version, int studentId)
        {
            return Read(version, s =>
            {
                UserRow student = NeedUser(s, studentId, Role.Student);
                DateTime monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                List<TeacherCourseRow> courses = s.TeacherCourses
                    .Where(c => !c.IsTemp && c.Students.Any(x => x.StudentId == student.UserId && x.AcceptType == Accepttype.Accept.ToString())).ToList();
                HashSet<int> courseIds = new HashSet<int>(courses.Select(c => c.TeacherCourseId));
                return new MultStudentCourseAndTimeResult
                {
                    TeacherCourseList = courses.Select(c => ToTeacherCourse(c)).ToArray(),
                    LessonsList = s.Lessons.Where(l => courseIds.Contains(l.TeacherCourseId) && l.StartTime >= monthStart && IsLessonStudent(l, student.UserId))
                        .OrderBy(l => l.StartTime).Select(l => ToLessons(l)).ToArray()
                };
            });
        }

        /// <summary>
        /// Saves the time table: lessons already started are kept (those sent take the new length and students);
        /// every lesson not started yet is replaced by the sent ones without an id. Lessons may not overlap.
        /// </summary>
        [WebMethod]
        public Result UpdateLessons(int version, int teacherId, RegisterInfo[] removeStudentList, TeacherCourseInfo[] teacherCourseList, LessonsInfo[] lessonsList)
        {
            return Change(version, s =>
            {
                UserRow teacher = NeedUser(s, teacherId, Role.Teacher);
                DateTime now = DateTime.Now;
                LessonsInfo[] sent = lessonsList ?? new LessonsInfo[0];
                // Check everything first: nothing is changed when one lesson is refused.
                Dictionary<LessonsInfo, TeacherCourseRow> courseOf = new Dictionary<LessonsInfo, TeacherCourseRow>();
                foreach (LessonsInfo info in sent)
                {
                    if (info.Minutes <= 0)
                        Refuse("课时长度必须大于0！");
                    TeacherCourseRow course;
                    if (info.IsWebSite)
                    {
                        course = s.TeacherCourses.FirstOrDefault(c => c.TeacherId == teacher.UserId && c.IsWebSite && c.WebSiteId == info.TeacherCourseId);
                    }
                    else
                    {
                        course = s.TeacherCourse(info.TeacherCourseId);
                        if (course == null || course.TeacherId != teacher.UserId || course.IsTemp)
                            Refuse("没有编号为 " + info.TeacherCourseId + " 的课程！");
                    }
                    if (info.LessonsId != 0)
                    {
                        LessonRow old = s.Lesson(info.LessonsId);
                        if (old == null || course != null && old.TeacherCourseId != course.TeacherCourseId)
                            Refuse("没有编号为 " + info.LessonsId + " 的课时！");
                    }
                    else if (info.StartTime <= now)
                    {
                        Refuse("课时的开始时间已过：" + info.StartTime.ToString("yyyy-MM-dd HH:mm"));
                    }
                    if (!info.IsAllStudent && course != null)
                    {
                        int stranger = (info.StudentIdList ?? new int[0]).FirstOrDefault(id => !course.Students.Any(x => x.StudentId == id));
                        if (stranger != 0)
                            Refuse("编号为 " + stranger + " 的学生不在课程中！");
                    }
                    courseOf[info] = course;
                }
                List<LessonsInfo> ordered = sent.OrderBy(l => l.StartTime).ToList();
                for (int i = 1; i < ordered.Count; i++)
                {
                    if (ordered[i - 1].StartTime.AddMinutes(ordered[i - 1].Minutes) > ordered[i].StartTime)
                        Refuse("课时时间冲突：" + ordered[i].StartTime.ToString("yyyy-MM-dd HH:mm"));
                }

                HashSet<int> teacherCourseIds = new HashSet<int>(s.TeacherCourses.Where(c => c.TeacherId == teacher.UserId).Select(c => c.TeacherCourseId));
                s.Lessons.RemoveAll(l => teacherCourseIds.Contains(l.TeacherCourseId) && l.StartTime > now && l.RoomId == 0 && !l.IsEnd);
                foreach (LessonsInfo info in sent)
                {
                    TeacherCourseRow course = courseOf[info];
                    if (course == null)
                    {
                        // A website course the teacher has no record of yet.
                        course = new TeacherCourseRow
                        {
                            TeacherCourseId = s.NewId(), TeacherId = teacher.UserId, IsWebSite = true, WebSiteId = info.TeacherCourseId,
                            Name = "互动课 " + info.TeacherCourseId, CourseImagePath = s.DefaultCourseImagePath, IsOpen = true
                        };
                        s.TeacherCourses.Add(course);
                        courseOf[info] = course;
                    }
                    LessonRow lesson = info.LessonsId != 0 ? s.Lesson(info.LessonsId) : null;
                    if (lesson == null)
                    {
                        lesson = new LessonRow { LessonsId = s.NewId(), TeacherCourseId = course.TeacherCourseId, StartTime = info.StartTime };
                        s.Lessons.Add(lesson);
                    }
                    lesson.Minutes = info.Minutes;
                    lesson.IsWebSite = course.IsWebSite;
                    lesson.WebSiteId = course.WebSiteId;
                    lesson.IsAllStudent = info.IsAllStudent;
                    lesson.StudentIds = info.IsAllStudent ? new List<int>() : (info.StudentIdList ?? new int[0]).Distinct().ToList();
                }
                if (teacherCourseList != null)
                {
                    foreach (TeacherCourseInfo info in teacherCourseList.Where(c => !c.IsWebSite))
                    {
                        TeacherCourseRow course = s.TeacherCourse(info.TeacherCourseId);
                        if (course != null && course.TeacherId == teacher.UserId && !string.IsNullOrWhiteSpace(info.Name))
                            course.Name = info.Name.Trim();
                    }
                }
                return new Result();
            });
        }

        /// <summary>A new, not yet saved course of the teacher; its id answers.</summary>
        [WebMethod]
        public IdResult AddTempTeacherCourse(int version, int teacherId)
        {
            return Change(version, s =>
            {
                UserRow teacher = NeedUser(s, teacherId, Role.Teacher);
                TeacherCourseRow course = new TeacherCourseRow
                {
                    TeacherCourseId = s.NewId(), TeacherId = teacher.UserId, IsTemp = true, Name = string.Empty,
                    CourseImagePath = s.DefaultCourseImagePath, IsOpen = true
                };
                s.TeacherCourses.Add(course);
                return new IdResult { Id = course.TeacherCourseId };
            });
        }

        /// <summary>Completes a course made by AddTempTeacherCourse: its fields, its student roster and its courseware.</summary>
        [WebMethod]
        public Result AddTeacherCourse(int version, TeacherCourse teacherCourse, StudentRegisterInfo[] studentList, Courseware[] coursewareList)
        {
            return Change(version, s =>
            {
                if (teacherCourse == null)
                    Refuse("没有课程资料！");
                TeacherCourseRow course = NeedTeacherCourse(s, teacherCourse.TeacherCourseId);
                CheckCourseFields(s, teacherCourse);
                List<UserRow> students = ResolveStudents(s, studentList, 0);
                string image = teacherCourse.IsUploadImage ? TakeCourseImage(s, teacherCourse.UploadImagePath, course.TeacherCourseId) : null;
                SetCoursewares(s, course, coursewareList);
                StoreCourseFields(course, teacherCourse, image);
                // New roster members are invited (NoConfirm); those already on the course keep their answer.
                course.Students = students.Select(u => course.Students.FirstOrDefault(x => x.StudentId == u.UserId)
                    ?? new CourseStudentRow { StudentId = u.UserId, AcceptType = Accepttype.NoConfirm.ToString() }).ToList();
                course.IsTemp = false;
                return new Result();
            });
        }

        /// <summary>Stores a course's fields (and its students when StudentIdList is set; new ones are invited).</summary>
        [WebMethod]
        public Result UpdateTeacherCourse(int version, TeacherCourse teacherCourse)
        {
            return Change(version, s =>
            {
                if (teacherCourse == null)
                    Refuse("没有课程资料！");
                TeacherCourseRow course = NeedTeacherCourse(s, teacherCourse.TeacherCourseId);
                CheckCourseFields(s, teacherCourse);
                if (teacherCourse.StudentIdList != null)
                {
                    int stranger = teacherCourse.StudentIdList.FirstOrDefault(id => s.User(id) == null || s.User(id).Role != Role.Student);
                    if (stranger != 0)
                        Refuse("没有编号为 " + stranger + " 的学生！");
                }
                string image = teacherCourse.IsUploadImage ? TakeCourseImage(s, teacherCourse.UploadImagePath, course.TeacherCourseId) : null;
                StoreCourseFields(course, teacherCourse, image);
                if (teacherCourse.StudentIdList != null)
                {
                    course.Students = teacherCourse.StudentIdList.Distinct().Select(id => course.Students.FirstOrDefault(x => x.StudentId == id)
                        ?? new CourseStudentRow { StudentId = id, AcceptType = Accepttype.NoConfirm.ToString() }).ToList();
                }
                course.IsTemp = false;
                return new Result();
            });
        }

        [WebMethod]
        public TeacherCourseResult GetTeacherCourseById(int version, int teacherCourseId)
        {
            return Read(version, s =>
            {
                TeacherCourseRow course = NeedTeacherCourse(s, teacherCourseId);
                return new TeacherCourseResult
                {
                    TeacherCourse = ToTeacherCourse(course),
                    StudentList = course.Students.Select(x => s.User(x.StudentId)).Where(u => u != null)
                        .Select(u => new StudentRegisterInfo { StudentId = u.UserId, Name = u.Name, Sex = u.Sex, Tel = u.Tel }).ToArray(),
                    CoursewareList = CoursewaresOf(s, course.TeacherCourseId)
                };
            });
        }

        /// <summary>Deletes a course with its lessons and courseware; not while one of its lessons is in class.</summary>
        [WebMethod]
        public Result DeleteTeacherCourse(int version, int teacherCourseId)
        {
            return Change(version, s =>
            {
                TeacherCourseRow course = NeedTeacherCourse(s, teacherCourseId);
                DateTime now = DateTime.Now;
                if (s.Lessons.Any(l => l.TeacherCourseId == course.TeacherCourseId && l.RoomId != 0 && !l.IsEnd && l.EndTime > now))
                    Refuse("该课程正在上课，不能删除！");
                s.TeacherCourses.Remove(course);
                s.Lessons.RemoveAll(l => l.TeacherCourseId == course.TeacherCourseId);
                s.Coursewares.RemoveAll(c => c.TeacherCourseId == course.TeacherCourseId);
                return new Result();
            });
        }

        /// <summary>The students on a course (not those who refused).</summary>
        [WebMethod]
        public MultUserResult GetStudentListByTeacherCourseId(int version, int teacherCourseId)
        {
            return Read(version, s => new MultUserResult
            {
                UserList = NeedTeacherCourse(s, teacherCourseId).Students.Where(x => x.AcceptType != Accepttype.Refuse.ToString())
                    .Select(x => s.User(x.StudentId)).Where(u => u != null).Select(u => ToUser(s, u)).ToArray()
            });
        }

        /// <summary>A student answers a course invitation.</summary>
        [WebMethod]
        public Result UpdateAccepttype(int version, int studentId, int teacherCourseId, Accepttype accepttype)
        {
            return Change(version, s =>
            {
                UserRow student = NeedUser(s, studentId, Role.Student);
                TeacherCourseRow course = NeedTeacherCourse(s, teacherCourseId);
                CourseStudentRow member = course.Students.FirstOrDefault(x => x.StudentId == student.UserId);
                if (member == null)
                    Refuse("您不是该课程的学生！");
                member.AcceptType = accepttype.ToString();
                return new Result();
            });
        }

        /// <summary>The teacher's lessons that are over, latest first.</summary>
        [WebMethod]
        public MultTeacherHistoryCourseResult GetHistoryCoursesByTeacherId(int version, int teacherId)
        {
            return Read(version, s =>
            {
                UserRow teacher = NeedUser(s, teacherId, Role.Teacher);
                DateTime now = DateTime.Now;
                List<TeacherHistoryCourse> list = new List<TeacherHistoryCourse>();
                foreach (TeacherCourseRow course in s.TeacherCourses.Where(c => c.TeacherId == teacher.UserId && !c.IsTemp))
                {
                    foreach (LessonRow lesson in s.LessonsOf(course.TeacherCourseId).Where(l => IsOver(l, now)))
                    {
                        list.Add(new TeacherHistoryCourse
                        {
                            TeacherCourseId = course.TeacherCourseId, LessonsId = lesson.LessonsId, Name = course.Name,
                            Sequence = s.SequenceOf(lesson), StartTime = lesson.StartTime, EndTime = lesson.EndTime,
                            StudentCount = LessonStudents(course, lesson).Count(),
                            AttendCount = s.UserOnRooms.Where(r => r.LessonsId == lesson.LessonsId && r.UserId != teacher.UserId).Select(r => r.UserId).Distinct().Count()
                        });
                    }
                }
                return new MultTeacherHistoryCourseResult { TeacherHistoryCourseList = list.OrderByDescending(h => h.StartTime).ToArray() };
            });
        }

        /// <summary>The student's lessons that are over, latest first, with whether the student was there.</summary>
        [WebMethod]
        public MultStudentHistoryCourseResult GetHistoryCoursesByStudentId(int version, int studentId)
        {
            return Read(version, s =>
            {
                UserRow student = NeedUser(s, studentId, Role.Student);
                DateTime now = DateTime.Now;
                List<StudentHistoryCourse> list = new List<StudentHistoryCourse>();
                foreach (TeacherCourseRow course in s.TeacherCourses.Where(c => !c.IsTemp && c.Students.Any(x => x.StudentId == student.UserId && x.AcceptType == Accepttype.Accept.ToString())))
                {
                    UserRow teacher = s.User(course.TeacherId);
                    foreach (LessonRow lesson in s.LessonsOf(course.TeacherCourseId).Where(l => IsOver(l, now) && IsLessonStudent(l, student.UserId)))
                    {
                        list.Add(new StudentHistoryCourse
                        {
                            TeacherCourseId = course.TeacherCourseId, LessonsId = lesson.LessonsId, Name = course.Name,
                            TeacherName = teacher == null ? string.Empty : teacher.Name, Sequence = s.SequenceOf(lesson),
                            StartTime = lesson.StartTime, EndTime = lesson.EndTime,
                            IsAttend = s.UserOnRooms.Any(r => r.LessonsId == lesson.LessonsId && r.UserId == student.UserId)
                        });
                    }
                }
                return new MultStudentHistoryCourseResult { StudentHistoryCourseList = list.OrderByDescending(h => h.StartTime).ToArray() };
            });
        }

        // ---- helpers ----

        private static void CheckCourseFields(State s, TeacherCourse c)
        {
            if (string.IsNullOrWhiteSpace(c.Name))
                Refuse("课程名称不能为空！");
            if (c.GradeId != 0 && !s.Grades.Any(g => g.GradeId == c.GradeId))
                Refuse("没有编号为 " + c.GradeId + " 的年级！");
            if (c.CourseId != 0 && !s.Courses.Any(x => x.CourseId == c.CourseId))
                Refuse("没有编号为 " + c.CourseId + " 的科目！");
        }

        private static void StoreCourseFields(TeacherCourseRow course, TeacherCourse c, string image)
        {
            course.Name = c.Name.Trim();
            course.Content = c.Content;
            course.GradeId = c.GradeId;
            course.CourseId = c.CourseId;
            course.CourseNatureId = c.CourseNatureId;
            course.TeachingLanguageId = c.TeachingLanguageId;
            course.IsOpen = c.IsOpen;
            if (image != null)
                course.CourseImagePath = image;
        }

        /// <summary>Copies "{teacherCourseId}{ext}" of an upload folder to images/course/ and returns its website path.</summary>
        private static string TakeCourseImage(State s, string folder, int teacherCourseId)
        {
            string file = FindUploadedFile(s, folder, System.IO.Path.GetFileNameWithoutExtension, teacherCourseId.ToString());
            if (file == null)
                Refuse("没有找到上传的课程图片！");
            return Service.WriteFile("images/course/" + teacherCourseId + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff")
                + System.IO.Path.GetExtension(file).ToLowerInvariant(), System.IO.File.ReadAllBytes(file));
        }

        /// <summary>
        /// The students of a roster: StudentId &gt; 0 is that student (Name, Sex, Tel updated when given); StudentId 0 is
        /// found by Tel, or registered (account = Tel, password = its last 6 digits). instituteId != 0 puts new ones
        /// in that institute. Checks every entry before it registers anyone.
        /// </summary>
        private static List<UserRow> ResolveStudents(State s, StudentRegisterInfo[] list, int instituteId)
        {
            StudentRegisterInfo[] entries = (list ?? new StudentRegisterInfo[0]).Where(x => x != null).ToArray();
            foreach (StudentRegisterInfo x in entries)
            {
                if (x.StudentId != 0)
                {
                    UserRow u = s.User(x.StudentId);
                    if (u == null || u.Role != Role.Student)
                        Refuse("没有编号为 " + x.StudentId + " 的学生！");
                }
                else
                {
                    string tel = (x.Tel ?? string.Empty).Trim();
                    if (tel.Length < 6)
                        Refuse((x.Name ?? string.Empty) + " 的电话号码不正确！");
                    if (string.IsNullOrWhiteSpace(x.Name))
                        Refuse("学生姓名不能为空！");
                    UserRow other = s.Users.FirstOrDefault(u => u.Tel == tel || string.Equals(u.Code, tel, StringComparison.OrdinalIgnoreCase));
                    if (other != null && other.Role != Role.Student)
                        Refuse("电话 " + tel + " 已被其他用户使用！");
                }
            }
            List<UserRow> students = new List<UserRow>();
            foreach (StudentRegisterInfo x in entries)
            {
                UserRow u;
                if (x.StudentId != 0)
                {
                    u = s.User(x.StudentId);
                }
                else
                {
                    string tel = x.Tel.Trim();
                    u = s.Users.FirstOrDefault(v => v.Role == Role.Student && (v.Tel == tel || string.Equals(v.Code, tel, StringComparison.OrdinalIgnoreCase)));
                    if (u == null)
                    {
                        u = new UserRow
                        {
                            UserId = s.NewId(), Code = tel, Password = tel.Substring(tel.Length - 6), Role = Role.Student, Tel = tel,
                            HeadImagePath = s.DefaultHeadImagePath, InstituteId = instituteId
                        };
                        s.Users.Add(u);
                    }
                }
                if (!string.IsNullOrWhiteSpace(x.Name))
                    u.Name = x.Name.Trim();
                if (!string.IsNullOrEmpty(x.Sex))
                    u.Sex = x.Sex;
                if (!string.IsNullOrWhiteSpace(x.Tel))
                    u.Tel = x.Tel.Trim();
                if (!students.Contains(u))
                    students.Add(u);
            }
            return students;
        }

        private static TeacherCourseRow NeedTeacherCourse(State s, int teacherCourseId)
        {
            TeacherCourseRow course = s.TeacherCourse(teacherCourseId);
            if (course == null)
                Refuse("没有编号为 " + teacherCourseId + " 的课程！");
            return course;
        }

        /// <summary>The teacher's saved courses of his own (not website courses), in id order.</summary>
        private static List<TeacherCourseRow> OwnCourses(State s, int teacherId)
        {
            return s.TeacherCourses.Where(c => c.TeacherId == teacherId && !c.IsTemp && !c.IsWebSite).OrderBy(c => c.TeacherCourseId).ToList();
        }

        /// <summary>Visitors and parents only watch: they may sit in any open course's lesson.</summary>
        private static bool IsAuditor(UserRow user)
        {
            return user.Role == Role.Visitor || user.Role == Role.Parent;
        }

        private static bool IsOver(LessonRow lesson, DateTime now)
        {
            return lesson.IsEnd || lesson.EndTime <= now;
        }

        private static bool IsLessonStudent(LessonRow lesson, int studentId)
        {
            return lesson.IsAllStudent || lesson.StudentIds.Contains(studentId);
        }

        private static IEnumerable<int> LessonStudents(TeacherCourseRow course, LessonRow lesson)
        {
            return lesson.IsAllStudent
                ? course.Students.Where(x => x.AcceptType == Accepttype.Accept.ToString()).Select(x => x.StudentId)
                : lesson.StudentIds;
        }

        /// <summary>The first lesson of the course (for that student, when studentId != 0) that is not over.</summary>
        private static LessonRow CurrentLesson(State s, TeacherCourseRow course, int studentId, DateTime now)
        {
            return s.LessonsOf(course.TeacherCourseId).FirstOrDefault(l => !IsOver(l, now) && (studentId == 0 || IsLessonStudent(l, studentId)));
        }

        private static Accepttype ParseAccept(string value)
        {
            Accepttype type;
            return Enum.TryParse(value, out type) ? type : Accepttype.NoConfirm;
        }

        private static StartCourseLessons ToStartCourseLessons(State s, TeacherCourseRow course, LessonRow lesson, Accepttype acceptType)
        {
            UserRow teacher = s.User(course.TeacherId);
            StartCourseLessons x = new StartCourseLessons
            {
                TeacherCourseId = course.TeacherCourseId, Name = course.Name, Content = course.Content,
                TeacherName = teacher == null ? string.Empty : teacher.Name,
                CourseImagePath = string.IsNullOrEmpty(course.CourseImagePath) ? s.DefaultCourseImagePath : course.CourseImagePath,
                AuditCount = course.AuditCount, LessonsCount = s.Lessons.Count(l => l.TeacherCourseId == course.TeacherCourseId),
                IsOpen = course.IsOpen, IsStop = course.IsStop || lesson == null && s.Lessons.Any(l => l.TeacherCourseId == course.TeacherCourseId),
                NoLessons = lesson == null, AcceptType = acceptType
            };
            if (lesson != null)
            {
                x.LessonsId = lesson.LessonsId;
                x.RoomId = lesson.RoomId;
                x.CurrentSequence = s.SequenceOf(lesson);
                x.CurrentDateTime = lesson.StartTime;
                x.EndTime = lesson.EndTime;
            }
            return x;
        }

        private static TeacherCourse ToTeacherCourse(TeacherCourseRow c)
        {
            return new TeacherCourse
            {
                TeacherCourseId = c.TeacherCourseId, TeacherId = c.TeacherId, Name = c.Name, Content = c.Content, CourseImagePath = c.CourseImagePath,
                GradeId = c.GradeId, CourseId = c.CourseId, CourseNatureId = c.CourseNatureId, TeachingLanguageId = c.TeachingLanguageId,
                IsOpen = c.IsOpen, StudentIdList = c.Students.Where(x => x.AcceptType != Accepttype.Refuse.ToString()).Select(x => x.StudentId).ToArray()
            };
        }

        private static Lessons ToLessons(LessonRow l)
        {
            return new Lessons
            {
                LessonsId = l.LessonsId, TeacherCourseId = l.TeacherCourseId, WebSiteId = l.WebSiteId, StartTime = l.StartTime, EndTime = l.EndTime,
                LessonsHour = l.Minutes / 60.0, LessonsMinutes = l.Minutes, IsStart = l.StartTime <= DateTime.Now || l.RoomId != 0, IsAllStudent = l.IsAllStudent,
                IsWebSite = l.IsWebSite
            };
        }
    }
}
