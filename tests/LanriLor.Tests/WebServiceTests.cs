using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using LanriLor.Utility;
using LanriLor.WebReference;
using Xunit;

namespace LanriLor.Tests
{
    using User = LanriLor.WebReference.User;
    using WebUtility = LanriLor.Utility.WebUtility;

    /// <summary>
    /// The program's web layer (WebUtility and the MyWebService proxy, called as the forms call it) against the running
    /// web service stand-in (stubs/start.sh: 127.0.0.1:8081, the URLs of App.config). Each test that changes data
    /// registers users and courses of its own, so the seeded demo data stays as it is.
    /// </summary>
    public class WebServiceTests : IDisposable
    {
        private readonly List<string> _files = new List<string>();

        public WebServiceTests()
        {
            Program.ApplySettings();
        }

        public void Dispose()
        {
            foreach (string file in _files)
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ReferenceTablesFillTheProfileAndCourseCombos()
        {
            MyWebService ws = new MyWebService();
            Assert.False(WebUtility.IsOldVersion(Program.APP_VERSION));
            Assert.True(ws.IsOldVersion(1));
            MultGradeResult old = ws.GetGradeList(1);
            Assert.False(old.IsCurrentVersion);
            Assert.False(WebUtility.Check(new Model.WebRequest(), old.IsSuccess, old.IsCurrentVersion, old.ErrorPrompt));

            // Grade combo: school stages (Level 1) are left out.
            List<ComboBoxItem> grades = WebUtility.GetGradeList(ws);
            Assert.Contains(grades, g => g.Text == "初二");
            Assert.DoesNotContain(grades, g => g.Text == "初中");
            int grade8 = grades.First(g => g.Text == "初二").Value;
            List<ComboBoxItem> subjects = WebUtility.GetCourseListByGradeId(ws, grade8);
            Assert.Contains(subjects, c => c.Text == "数学");
            Assert.DoesNotContain(subjects, c => c.Text == "化学");
            List<ComboBoxItem> subjectsToo;
            Assert.True(WebUtility.GetCourseListByGradeId(grade8, out subjectsToo));
            Assert.Equal(subjects.Select(c => c.Value), subjectsToo.Select(c => c.Value));
            Dictionary<int, string> allSubjects;
            Assert.True(WebUtility.GetCourseList(out allSubjects));
            Assert.Contains("化学", allSubjects.Values);

            // Region combos: each level is the children of the one above.
            List<ComboBoxItem> provinces, cities, districts, otherCities;
            Assert.True(WebUtility.GetProvincesList(out provinces));
            int guangdong = provinces.First(p => p.Text == "广东省").Value;
            Assert.True(WebUtility.GetCityList(guangdong, out cities));
            Assert.Equal(new[] { "广州市", "深圳市" }, cities.Select(c => c.Text).OrderBy(t => t).ToArray());
            Assert.True(WebUtility.GetCityList(provinces.First(p => p.Text == "江苏省").Value, out otherCities));
            Assert.Empty(otherCities.Select(c => c.Value).Intersect(cities.Select(c => c.Value)));
            Assert.True(WebUtility.GetDistrictList(cities.First(c => c.Text == "深圳市").Value, out districts));
            Assert.Contains(districts, d => d.Text == "南山区");
            Assert.DoesNotContain(districts, d => d.Text == "天河区");

            List<ComboBoxItem> identities, titles, schools, languages, natures;
            Assert.True(WebUtility.GetTeachIdentityList(out identities));
            Assert.True(WebUtility.GetProfessionalTitlesList(out titles));
            Assert.True(WebUtility.GetSchoolList(out schools));
            Assert.NotEmpty(identities);
            Assert.Contains(titles, t => t.Text == "高级教师");
            Assert.NotEmpty(schools);
            WebUtility.ConvertTeachingLanguageAndCoureNatureToItem(ws.GetTeachingLanguageList(), ws.GetCoureNatureList(), out languages, out natures);
            Assert.Contains(languages, l => l.Text == "普通话");
            Assert.Contains(natures, n => n.Text == "同步辅导");
        }

        [Fact]
        public void UsersRegisterLogInAndTeachersKeepTheirProfile()
        {
            MyWebService ws = new MyWebService();
            LoginResult wrong = ws.Login(0, "teacher", "wrong");
            Assert.False(wrong.IsSuccess);
            Assert.False(string.IsNullOrEmpty(wrong.ErrorPrompt));
            LoginResult institute = ws.Login(0, "institute", "123456");
            Assert.True(institute.IsSuccess);
            Assert.Equal(UserType.TrainingInstitute, institute.UserType);

            LoginResult teacher = RegisterAndLogin(UserType.Teacher, "赵老师");
            Program.SetLoginUser(teacher);
            Assert.True(PubUtility.IS_TEACHER);
            Assert.False(PubUtility.IS_TRAININGINSTITUTE);
            Assert.NotNull(PubUtility.headImage);
            int teacherId = PubUtility.USER.UserId;
            Assert.False(ws.Register(0, new RegisterInfo { Code = teacher.User.Code, Password = "x", Name = "重名", UserType = UserType.Student }).IsSuccess);

            // BaseData's save: head photo through an upload folder, a new certificate through ImageUpload.ashx.
            string head = NewImage(Color.Red);
            string folder;
            Assert.True(WebUtility.UploadImage(teacherId, head, out folder));
            int certificateId;
            Assert.True(WebUtility.AddUploadImage(WebUtility.IdType.AddCertificatesImage, teacherId, NewImage(Color.Blue), out certificateId));
            Assert.True(certificateId > 0);
            MultTeacherCertificatesResult certificates = ws.GetCertificatesListByTeacherId(0, teacherId);
            TeacherCertificates certificate = Assert.Single(certificates.TeacherCertificatesList);
            Image certificateImage;
            Assert.True(WebUtility.GetImageFromNet(certificate.ImagePath, out certificateImage));
            Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)certificateImage).GetPixel(1, 1).ToArgb());

            TeacherInfo info = new TeacherInfo
            {
                TeacherId = teacherId, Code = teacher.User.Code, Name = "赵老师", Tel = "13900000000", Password = string.Empty, TeacherYear = 12,
                TenureSchool = "实验中学", TeachIdentityId = 1, ProfessionalTitlesId = 4, Sex = "女", ProvincesId = 2, CityId = 202,
                DistrictId = 20201, Address = "科技园", SelfIntroduction = "物理", PersonalLabel = "严谨", IsOpen = true,
                IsUploadImage = true, UploadImagePath = folder,
                TeacherCertificatesList = new[] { new TeacherCertificates { TeacherCertificatesId = certificateId, Name = "物理竞赛教练" } },
                TeacherGradeCourseList = new[] { new TeacherGradeCourse { GradeId = 31, CourseId = 4 } }
            };
            Assert.True(ws.UpdateTeacher(0, info).IsSuccess);
            Teacher stored = ws.GetTeacherById(0, teacherId).Teacher;
            Assert.Equal(12, stored.TeacherYear);
            Assert.Equal(4, stored.ProfessionalTitlesId);
            Assert.Equal("实验中学", stored.TenureSchool);
            Assert.Equal("物理竞赛教练", ws.GetCertificatesListByTeacherId(0, teacherId).TeacherCertificatesList.Single().Name);
            Assert.Equal(4, ws.GetGradeCourseListByTeacherId(0, teacherId).TeacherGradeCourseList.Single().CourseId);
            LoginResult again = ws.Login(0, teacher.User.Code, "123456");
            Assert.Equal(202, again.User.CityId);
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)WebUtility.GetImageFromWeb(again.User.HeadImagePath)).GetPixel(1, 1).ToArgb());

            // Counselling subjects (FrmCounselingCourseSet) and the institute's teacher list for a subject.
            Assert.True(ws.UpdateCounselingCourse(0, teacherId, new[] { 4, 5 }).IsSuccess);
            Assert.Equal(new[] { "物理", "化学" }, ws.GetCourseByTeacherId(0, teacherId).CourseList.Select(c => c.Name).ToArray());
            Assert.False(ws.UpdateCounselingCourse(0, teacherId, new[] { 999 }).IsSuccess);
            Assert.Contains(ws.GetTeacherListByCourseId(0, institute.User.UserId, 2).UserList, u => u.Name == "王老师");
            Assert.False(ws.GetTeacherById(0, institute.User.UserId).IsSuccess);
        }

        [Fact]
        public void CoursesInviteStudentsAndTheTimetableGivesTheNextLesson()
        {
            MyWebService ws = new MyWebService();
            // The seeded teacher's course has a lesson today, shown as current.
            LoginResult seeded = ws.Login(0, "teacher", "123456");
            StartCourseLessons seededCourse = ws.GetCourseListByTeacherId(0, seeded.User.UserId).StartCourseLessonsList.First(c => c.Name == "初二数学提高班");
            Assert.False(seededCourse.NoLessons);
            Assert.Equal(DateTime.Today, seededCourse.CurrentDateTime.Date);

            int teacherId = RegisterAndLogin(UserType.Teacher, "钱老师").User.UserId;
            LoginResult student1 = ws.Login(0, "student1", "123456");
            int courseId = NewCourse(ws, teacherId, "高一物理", student1.User.UserId);
            StartCourseLessons listed = Assert.Single(ws.GetCourseListByTeacherId(0, teacherId).StartCourseLessonsList);
            Assert.True(listed.NoLessons);
            Assert.NotNull(WebUtility.GetImageFromWeb(listed.CourseImagePath));

            // FrmLessonsEdit saves two lessons; the next one is listed with its sequence.
            DateTime first = DateTime.Today.AddDays(1).AddHours(19);
            Assert.True(SaveLessons(ws, teacherId, courseId, first, first.AddDays(7)).IsSuccess);
            listed = ws.GetCourseListByTeacherId(0, teacherId).StartCourseLessonsList.Single();
            Assert.False(listed.NoLessons);
            Assert.Equal(first, listed.CurrentDateTime);
            Assert.Equal(first.AddMinutes(90), listed.EndTime);
            Assert.Equal(1, listed.CurrentSequence);
            Assert.Equal(2, listed.LessonsCount);
            Result overlap = SaveLessons(ws, teacherId, courseId, first, first.AddMinutes(30));
            Assert.False(overlap.IsSuccess);
            MultTeacherCourseAndTimeResult table = ws.GetCourseTimeByTeacherId(0, teacherId);
            Assert.Equal(DateTime.Today, table.Today);
            Assert.Equal(2, table.LessonsList.Length);
            Assert.Equal(1.5, table.LessonsList[0].LessonsHour);
            Assert.Contains(table.StudentList, u => u.UserId == student1.User.UserId);

            // The invited student sees the course unconfirmed, accepts it, then finds it in his timetable.
            StartCourseLessons invitation = ws.GetCourseListByStudentId(0, student1.User.UserId).StartCourseLessonsList.Single(c => c.TeacherCourseId == courseId);
            Assert.Equal(Accepttype.NoConfirm, invitation.AcceptType);
            Assert.Equal("钱老师", invitation.TeacherName);
            Assert.DoesNotContain(ws.GetCourseTimeByStudentId(0, student1.User.UserId).TeacherCourseList, c => c.TeacherCourseId == courseId);
            Assert.True(ws.UpdateAccepttype(0, student1.User.UserId, courseId, Accepttype.Accept).IsSuccess);
            MultStudentCourseAndTimeResult studentTable = ws.GetCourseTimeByStudentId(0, student1.User.UserId);
            Assert.Equal(2, studentTable.LessonsList.Count(l => l.TeacherCourseId == courseId));
            Assert.Single(ws.GetStudentListByTeacherCourseId(0, courseId).UserList);
            Assert.False(ws.UpdateAccepttype(0, ws.Login(0, "student2", "123456").User.UserId, courseId, Accepttype.Accept).IsSuccess);

            // FrmCourse: edit and delete.
            TeacherCourseResult edit = ws.GetTeacherCourseById(0, courseId);
            Assert.Equal("高一物理", edit.TeacherCourse.Name);
            Assert.Equal(student1.User.UserId, edit.StudentList.Single().StudentId);
            Assert.True(ws.DeleteTeacherCourse(0, courseId).IsSuccess);
            Assert.Empty(ws.GetCourseListByTeacherId(0, teacherId).StartCourseLessonsList);
            Assert.False(ws.GetTeacherCourseById(0, courseId).IsSuccess);
        }

        [Fact]
        public void RoomsRecordWhoIsInClassUntilTheLessonEnds()
        {
            MyWebService ws = new MyWebService();
            int teacherId = RegisterAndLogin(UserType.Teacher, "孙老师").User.UserId;
            int studentId = ws.Login(0, "student2", "123456").User.UserId;
            int visitorId = ws.Login(0, "visitor", "123456").User.UserId;
            int courseId = NewCourse(ws, teacherId, "高三化学", studentId);
            Assert.True(ws.UpdateAccepttype(0, studentId, courseId, Accepttype.Accept).IsSuccess);
            Assert.True(SaveLessons(ws, teacherId, courseId, DateTime.Now.AddMinutes(5)).IsSuccess);
            StartCourseLessons course = ws.GetCourseListByTeacherId(0, teacherId).StartCourseLessonsList.Single();
            Assert.Equal(0, course.RoomId);

            // Before the teacher opens the room, students cannot enter.
            Assert.False(ws.StudentGetCourseRoomId(0, studentId, course.LessonsId).IsSuccess);
            TeacherCourseRoomResult teacherRoom = ws.TeacherGetCourseRoomId(0, new UserOnRoomInfo
            {
                LessonsId = course.LessonsId, UserId = teacherId, OnRoomType = OnRoomType.Administrator, VideoQuality = VideoQuality.HighFluent
            });
            Assert.True(teacherRoom.IsSuccess, teacherRoom.ErrorPrompt);
            Assert.True(teacherRoom.RoomId > 0);
            Assert.Equal(teacherRoom.RoomId, ws.GetCourseListByTeacherId(0, teacherId).StartCourseLessonsList.Single().RoomId);

            StudentCourseRoomResult studentRoom = ws.StudentGetCourseRoomId(0, studentId, course.LessonsId);
            Assert.True(studentRoom.IsSuccess, studentRoom.ErrorPrompt);
            Assert.Equal(teacherRoom.RoomId, studentRoom.RoomId);
            Assert.Equal(VideoQuality.HighFluent, studentRoom.VideoQuality);
            Assert.NotEqual(teacherRoom.UserOnRoomId, studentRoom.UserOnRoomId);
            Assert.False(ws.StudentGetCourseRoomId(0, ws.Login(0, "student1", "123456").User.UserId, course.LessonsId).IsSuccess);
            UserResult remote = ws.GetUserById(0, studentId);
            Assert.Equal("张华", remote.User.Name);

            // A visitor sees the open course, sits in (counted as audit) and his minutes count from his entry.
            Assert.Contains(ws.GetCourseListByStudentId(0, visitorId).StartCourseLessonsList, c => c.TeacherCourseId == courseId);
            StudentCourseRoomResult visitorRoom = ws.StudentGetCourseRoomId(0, visitorId, course.LessonsId);
            Assert.True(visitorRoom.IsSuccess, visitorRoom.ErrorPrompt);
            Assert.Equal(1, ws.GetCourseListByTeacherId(0, teacherId).StartCourseLessonsList.Single().AuditCount);
            double minutes = ws.GetVisitorLessonsTime(visitorRoom.UserOnRoomId);
            Assert.InRange(minutes, 0.0, 1.0);
            // Switching state closes the record and opens a new one.
            IdResult switched = ws.SwitchOnRoomState(0, new OnRoomStateInfo
            {
                UserOnRoomId = teacherRoom.UserOnRoomId, OnRoomType = OnRoomType.Administrator, VideoQuality = VideoQuality.VeryHighFluent, ChargingType = ChargingType.Charging
            });
            Assert.True(switched.IsSuccess, switched.ErrorPrompt);
            Assert.NotEqual(teacherRoom.UserOnRoomId, switched.Id);
            Assert.True(ws.LeaveRoom(0, visitorRoom.UserOnRoomId).IsSuccess);
            Assert.False(ws.LeaveRoom(0, -1).IsSuccess);

            // Only the teacher ends the lesson; it then is history, with the student counted as there.
            Assert.False(ws.EndLessons(0, studentRoom.UserOnRoomId).IsSuccess);
            Assert.True(ws.EndLessons(0, switched.Id).IsSuccess);
            Assert.True(ws.GetCourseListByTeacherId(0, teacherId).StartCourseLessonsList.Single().NoLessons);
            TeacherHistoryCourse history = ws.GetHistoryCoursesByTeacherId(0, teacherId).TeacherHistoryCourseList.Single();
            Assert.Equal(course.LessonsId, history.LessonsId);
            Assert.Equal(1, history.StudentCount);
            Assert.Equal(2, history.AttendCount);
            StudentHistoryCourse studentHistory = ws.GetHistoryCoursesByStudentId(0, studentId).StudentHistoryCourseList.Single(h => h.LessonsId == course.LessonsId);
            Assert.True(studentHistory.IsAttend);
            Assert.False(ws.StudentGetCourseRoomId(0, studentId, course.LessonsId).IsSuccess);
        }

        [Fact]
        public void CoursewarePagesUploadedToAFolderAreServedUnderTheCoursewareId()
        {
            MyWebService ws = new MyWebService();
            int teacherId = RegisterAndLogin(UserType.Teacher, "李老师").User.UserId;
            int courseId = NewCourse(ws, teacherId, "初一语文");

            // As UtilLectureFile uploads a converted document: pages "<name>_nnn.jpg" into the upload folder.
            UploadTimeFileResult upload = ws.GetUploadFileId(0);
            Assert.True(upload.IsSuccess);
            string folder = upload.UploadTempFile.CreateTime.ToString("yyyy-MM-dd") + " " + upload.UploadTempFile.UploadTempFileId;
            Color[] pages = { Color.Red, Color.Green, Color.Blue };
            for (int i = 0; i < pages.Length; i++)
            {
                Result sent = ws.UploadFile(0, folder, "lesson_" + (i + 1).ToString().PadLeft(3, '0') + ".jpg", File.ReadAllBytes(NewImage(pages[i])));
                Assert.True(sent.IsSuccess, sent.ErrorPrompt);
            }
            Assert.False(ws.UploadFile(0, "2000-01-01 1", "x.png", new byte[1]).IsSuccess);
            Courseware courseware = new Courseware
            {
                CoursewareId = upload.UploadTempFile.UploadTempFileId, UploadTime = upload.UploadTempFile.CreateTime, Name = "lesson", Content = "第一课", PageCount = 3
            };
            Result added = ws.AddCourseware(0, courseId, courseware);
            Assert.True(added.IsSuccess, added.ErrorPrompt);
            Assert.False(ws.AddCourseware(0, courseId, courseware).IsSuccess);

            MultCoursewareResult list = ws.GetCoursewareListByTeacherCourseId(0, courseId);
            Courseware stored = Assert.Single(list.CoursewareList);
            Assert.Equal(3, stored.PageCount);
            Assert.EndsWith("/", stored.ImagePath);
            using (WebClient client = new WebClient())
            {
                for (int i = 0; i < pages.Length; i++)
                {
                    // The download path UtilLectureFile builds for each page.
                    string url = PubUtility.website + stored.ImagePath.Replace("\\", "/") + stored.CoursewareId + "_" + (i + 1).ToString().PadLeft(3, '0') + ".png";
                    using (Bitmap page = new Bitmap(new MemoryStream(client.DownloadData(url))))
                    {
                        Assert.Equal(pages[i].ToArgb(), page.GetPixel(1, 1).ToArgb());
                    }
                }
            }
            Assert.Equal("第一课", ws.GetCoursewareById(0, stored.CoursewareId).Courseware.Content);
            Assert.Single(ws.GetTeacherCourseById(0, courseId).CoursewareList);
            Assert.False(ws.GetCoursewareById(0, -5).IsSuccess);

            // Website courses keep their courseware on a course record of the teacher's own.
            MultCoursewareResult site = ws.GetCoursewareByWebSiteId(0, teacherId, 77);
            Assert.True(site.IsSuccess);
            Assert.Empty(site.CoursewareList);
            Assert.Equal(site.TeacherCourseId, ws.GetCoursewareByWebSiteId(0, teacherId, 77).TeacherCourseId);

            // The course image through ImageUpload.ashx (written with the double slash the client sends).
            Assert.True(WebUtility.UploadImage(WebUtility.IdType.CourseImage, courseId, NewImage(Color.Yellow)));
            string imagePath = ws.GetCourseListByTeacherId(0, teacherId).StartCourseLessonsList.Single().CourseImagePath;
            Assert.Equal(Color.Yellow.ToArgb(), ((Bitmap)WebUtility.GetImageFromWeb(imagePath)).GetPixel(1, 1).ToArgb());
            Assert.True(ws.DeleteCourseware(0, stored.CoursewareId).IsSuccess);
            Assert.Empty(ws.GetCoursewareListByTeacherCourseId(0, courseId).CoursewareList);
        }

        [Fact]
        public void InstituteHandsInGroupHomeworkAndTheTeacherCorrectsIt()
        {
            MyWebService ws = new MyWebService();
            LoginResult institute = ws.Login(0, "institute", "123456");
            int instituteId = institute.User.UserId;
            LoginResult teacher = ws.Login(0, "teacher", "123456");

            // TI/FrmMain: the groups; FrmSubmitHomework: the group's students and the subject's teachers.
            MultTrainingGroupResult groups = ws.GetTrainingGroupByInstituteId(0, instituteId);
            TrainingGroup group = groups.TrainingGroupList.First(g => g.Name == "周末数学组");
            Assert.Equal(2, groups.StudentList.Count(u => u.Name == "李明" || u.Name == "张华"));
            User[] students = ws.GetStudentListByGroupId(0, group.TrainingGroupId).UserList;
            Assert.Equal(new[] { "张华", "李明" }, students.Select(u => u.Name).OrderBy(n => n).ToArray());
            Assert.Contains(ws.GetTeacherListByCourseId(0, instituteId, 2).UserList, u => u.UserId == teacher.User.UserId);

            string homeworkName = "作业" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string folder = NewUploadFolder(ws);
            foreach (User student in students)
            {
                Assert.True(ws.UploadFile(0, folder, student.Name + ".png", File.ReadAllBytes(NewImage(Color.Green))).IsSuccess);
            }
            Result handedIn = ws.CompleteUploadHomework(0, group.TrainingGroupId, teacher.User.UserId, 2, HomeworkType.Image, folder, homeworkName);
            Assert.True(handedIn.IsSuccess, handedIn.ErrorPrompt);
            string strangerFolder = NewUploadFolder(ws);
            Assert.True(ws.UploadFile(0, strangerFolder, "外人.png", new byte[] { 1 }).IsSuccess);
            Assert.False(ws.CompleteUploadHomework(0, group.TrainingGroupId, teacher.User.UserId, 2, HomeworkType.Picture, strangerFolder, "x").IsSuccess);

            Homework homework = ws.GetHomeworkListByTeacherId(0, teacher.User.UserId).HomeworkList.Single(h => h.Name == homeworkName);
            Assert.Equal("阳光培训学校", homework.CounselingName);
            Assert.Equal(2, homework.CourseId);
            Assert.Contains(ws.GetHomeworkListByInstituteId(0, instituteId).HomeworkList, h => h.HomeworkId == homework.HomeworkId);

            // FrmHomework downloads each file and saves it without its 6-character stamp.
            StudentHomework[] handed = ws.GetStudentHomeworkListByHomeworkId(0, homework.HomeworkId).StudentHomeworkList;
            Assert.Equal(2, handed.Length);
            using (WebClient client = new WebClient())
            {
                foreach (StudentHomework sh in handed)
                {
                    string url = sh.SubmitFilePath.Replace('\\', '/');
                    Assert.Equal(sh.StudentName + ".png", Path.GetFileName(url).Substring(6));
                    Assert.NotEmpty(client.DownloadData(PubUtility.website + url));
                    Assert.True(string.IsNullOrEmpty(sh.CorrectFilePath));
                }
            }

            // FrmCorrectHomework sends back one student's corrected file.
            string correctFolder = NewUploadFolder(ws);
            Assert.True(ws.UploadFile(0, correctFolder, "李明.png", File.ReadAllBytes(NewImage(Color.Red))).IsSuccess);
            Assert.True(ws.CompleteCorrectHomework(0, homework.HomeworkId, HomeworkType.Picture, correctFolder).IsSuccess);
            StudentHomework corrected = ws.GetStudentHomeworkListByHomeworkId(0, homework.HomeworkId).StudentHomeworkList.Single(x => x.StudentName == "李明");
            Assert.Equal("李明.png", Path.GetFileName(corrected.CorrectFilePath).Substring(6));
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)WebUtility.GetImageFromWeb(corrected.CorrectFilePath)).GetPixel(1, 1).ToArgb());

            // Groups are made, renamed and removed; members must be the institute's students.
            IdResult made = ws.AddTrainingGroupStudent(0, instituteId, "组" + homeworkName, new[] { students[0].UserId });
            Assert.True(made.IsSuccess, made.ErrorPrompt);
            Assert.False(ws.AddTrainingGroupStudent(0, instituteId, "组" + homeworkName, new int[0]).IsSuccess);
            Assert.False(ws.UpdateTrainingGroupStudent(0, made.Id, "组" + homeworkName, new[] { teacher.User.UserId }).IsSuccess);
            Assert.True(ws.UpdateTrainingGroupStudent(0, made.Id, "新" + homeworkName, students.Select(u => u.UserId).ToArray()).IsSuccess);
            Assert.Equal(2, ws.GetStudentListByGroupId(0, made.Id).UserList.Length);
            Assert.True(ws.DeleteTrainingGroup(0, made.Id).IsSuccess);
            Assert.False(ws.GetStudentListByGroupId(0, made.Id).IsSuccess);
        }

        // ---- helpers ----

        /// <summary>Registers a new user with a unique account (password 123456) and logs in.</summary>
        private static LoginResult RegisterAndLogin(UserType userType, string name)
        {
            string code = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Assert.True(WebUtility.Register(0, new RegisterInfo { Code = code, Password = "123456", Name = name, Sex = "女", Tel = "13700000000", UserType = userType }));
            LoginResult login = new MyWebService().Login(0, code, "123456");
            Assert.True(login.IsSuccess, login.ErrorPrompt);
            Assert.Equal(userType, login.UserType);
            return login;
        }

        /// <summary>A saved course of the teacher (as the course editor makes one), with these students invited.</summary>
        private static int NewCourse(MyWebService ws, int teacherId, string name, params int[] studentIds)
        {
            IdResult temp = ws.AddTempTeacherCourse(0, teacherId);
            Assert.True(temp.IsSuccess, temp.ErrorPrompt);
            Result saved = ws.AddTeacherCourse(0, new TeacherCourse { TeacherCourseId = temp.Id, Name = name, Content = name, GradeId = 31, CourseId = 4, IsOpen = true },
                studentIds.Select(id => new StudentRegisterInfo { StudentId = id }).ToArray(), new Courseware[0]);
            Assert.True(saved.IsSuccess, saved.ErrorPrompt);
            return temp.Id;
        }

        /// <summary>The timetable as FrmLessonsEdit sends it: 90-minute lessons for all students of the course.</summary>
        private static Result SaveLessons(MyWebService ws, int teacherId, int courseId, params DateTime[] starts)
        {
            LessonsInfo[] lessons = starts.Select(start => new LessonsInfo { TeacherCourseId = courseId, StartTime = start, Minutes = 90, IsAllStudent = true }).ToArray();
            return ws.UpdateLessons(0, teacherId, new RegisterInfo[0], new[] { new TeacherCourseInfo { TeacherCourseId = courseId } }, lessons);
        }

        private static string NewUploadFolder(MyWebService ws)
        {
            UploadTempFile upload = ws.GetUploadFileId(0).UploadTempFile;
            return upload.CreateTime.ToString("yyyy-MM-dd") + " " + upload.UploadTempFileId;
        }

        private string NewImage(Color color)
        {
            string file = ShellUi.NewPng(color, 8, 8);
            _files.Add(file);
            return file;
        }
    }
}
