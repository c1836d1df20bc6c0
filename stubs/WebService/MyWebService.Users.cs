// Stand-in for the remote SOAP service MyWebService.asmx: users and teachers (login, register, profiles, teacher
// details, certificates, grade-courses, counselling courses).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services;
using LanriLor.Entity;
using LanriLor.WebReference;

namespace LanriLor.Stubs.WebService
{
    public partial class MyWebService
    {
        [WebMethod]
        public LoginResult Login(int version, string code, string password)
        {
            return Read(version, s =>
            {
                UserRow user = s.Users.FirstOrDefault(u => string.Equals(u.Code, (code ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase));
                if (user == null || user.Password != password)
                    Refuse("帐号或密码错误！");
                return new LoginResult { User = ToUserInfo(s, user), UserType = UserTypeOf(user) };
            });
        }

        [WebMethod]
        public IdResult Register(int version, RegisterInfo info)
        {
            return Change(version, s =>
            {
                if (info == null || string.IsNullOrWhiteSpace(info.Code) || string.IsNullOrEmpty(info.Password))
                    Refuse("帐号和密码不能为空！");
                if (string.IsNullOrWhiteSpace(info.Name))
                    Refuse("姓名不能为空！");
                if (s.Users.Any(u => string.Equals(u.Code, info.Code.Trim(), StringComparison.OrdinalIgnoreCase)))
                    Refuse("该帐号已被注册！");
                UserRow user = new UserRow();
                user.UserId = s.NewId();
                user.Code = info.Code.Trim();
                user.Password = info.Password;
                user.Name = info.Name.Trim();
                user.Sex = info.Sex;
                user.Tel = info.Tel;
                user.Role = info.UserType.ToString();
                user.HeadImagePath = s.DefaultHeadImagePath;
                s.Users.Add(user);
                return new IdResult { Id = user.UserId };
            });
        }

        [WebMethod]
        public UserResult GetUserById(int version, int userId)
        {
            return Read(version, s => new UserResult { User = ToUser(s, NeedUser(s, userId, null)) });
        }

        /// <summary>The full profile of any user (student or institute profile page).</summary>
        [WebMethod]
        public UserInfoResult GetStudentById(int version, int studentId)
        {
            return Read(version, s => new UserInfoResult { User = ToUserInfo(s, NeedUser(s, studentId, null)) });
        }

        /// <summary>Stores a user's profile; uploadImagePath, when set, is the upload folder holding "{userId}{ext}", the new head image.</summary>
        [WebMethod]
        public Result UpdateStudent(int version, UserInfo info, string uploadImagePath)
        {
            return Change(version, s =>
            {
                if (info == null)
                    Refuse("没有资料！");
                UserRow user = NeedUser(s, info.UserId, null);
                string code = CheckProfile(s, user, info.Code, info.Name);
                string headImage = null;
                if (!string.IsNullOrEmpty(uploadImagePath))
                    headImage = TakeHeadImage(s, uploadImagePath, user.UserId);
                if (code.Length > 0)
                    user.Code = code;
                if (!string.IsNullOrEmpty(info.Password))
                    user.Password = info.Password;
                user.Name = info.Name.Trim();
                user.Sex = info.Sex;
                user.Tel = info.Tel;
                user.Address = info.Address;
                user.ProvincesId = info.ProvincesId;
                user.CityId = info.CityId;
                user.DistrictId = info.DistrictId;
                if (headImage != null)
                    user.HeadImagePath = headImage;
                return new Result();
            });
        }

        [WebMethod]
        public TeacherResult GetTeacherById(int version, int teacherId)
        {
            return Read(version, s =>
            {
                UserRow t = NeedUser(s, teacherId, Role.Teacher);
                return new TeacherResult
                {
                    Teacher = new Teacher
                    {
                        TeacherId = t.UserId, TeacherYear = t.TeacherYear, SchoolId = t.SchoolId, TenureSchool = t.TenureSchool,
                        TeachIdentityId = t.TeachIdentityId, ProfessionalTitlesId = t.ProfessionalTitlesId,
                        SelfIntroduction = t.SelfIntroduction, PersonalLabel = t.PersonalLabel, IsOpen = t.IsOpen
                    }
                };
            });
        }

        /// <summary>
        /// Stores the profile. Certificates: those listed keep their image and take the new name, the others are
        /// removed. IsUploadImage: the head image is taken from the upload folder UploadImagePath.
        /// </summary>
        [WebMethod]
        public Result UpdateTeacher(int version, TeacherInfo info)
        {
            return Change(version, s =>
            {
                if (info == null)
                    Refuse("没有资料！");
                UserRow t = NeedUser(s, info.TeacherId, Role.Teacher);
                string code = CheckProfile(s, t, info.Code, info.Name);
                string headImage = null;
                if (info.IsUploadImage)
                    headImage = TakeHeadImage(s, info.UploadImagePath, t.UserId);
                if (code.Length > 0)
                    t.Code = code;
                t.Name = info.Name.Trim();
                t.Tel = info.Tel;
                if (!string.IsNullOrEmpty(info.Password))
                    t.Password = info.Password;
                t.TeacherYear = info.TeacherYear;
                t.SchoolId = info.SchoolId;
                t.TenureSchool = info.TenureSchool;
                t.TeachIdentityId = info.TeachIdentityId;
                t.ProfessionalTitlesId = info.ProfessionalTitlesId;
                if (!string.IsNullOrEmpty(info.Sex))   // the page sends a sex only when one was clicked
                    t.Sex = info.Sex;
                t.ProvincesId = info.ProvincesId;
                t.CityId = info.CityId;
                t.DistrictId = info.DistrictId;
                t.Address = info.Address;
                t.SelfIntroduction = info.SelfIntroduction;
                t.PersonalLabel = info.PersonalLabel;
                t.IsOpen = info.IsOpen;
                if (headImage != null)
                    t.HeadImagePath = headImage;
                if (info.TeacherCertificatesList != null)
                {
                    Dictionary<int, string> names = new Dictionary<int, string>();
                    foreach (TeacherCertificates c in info.TeacherCertificatesList)
                        names[c.TeacherCertificatesId] = c.Name;
                    t.Certificates.RemoveAll(c => !names.ContainsKey(c.TeacherCertificatesId));
                    foreach (CertificateRow c in t.Certificates)
                        c.Name = names[c.TeacherCertificatesId];
                }
                if (info.TeacherGradeCourseList != null)
                {
                    t.GradeCourses = info.TeacherGradeCourseList
                        .Select(g => new GradeCourseRow { GradeId = g.GradeId, CourseId = g.CourseId })
                        .GroupBy(g => g.GradeId * 100000 + g.CourseId).Select(g => g.First()).ToList();
                }
                return new Result();
            });
        }

        [WebMethod]
        public MultTeacherCertificatesResult GetCertificatesListByTeacherId(int version, int teacherId)
        {
            return Read(version, s => new MultTeacherCertificatesResult
            {
                TeacherCertificatesList = NeedUser(s, teacherId, Role.Teacher).Certificates
                    .Select(c => new TeacherCertificates { TeacherCertificatesId = c.TeacherCertificatesId, Name = c.Name, ImagePath = c.ImagePath }).ToArray()
            });
        }

        [WebMethod]
        public MultTeacherGradeCourseResult GetGradeCourseListByTeacherId(int version, int teacherId)
        {
            return Read(version, s => new MultTeacherGradeCourseResult
            {
                TeacherGradeCourseList = NeedUser(s, teacherId, Role.Teacher).GradeCourses
                    .Select(g => new TeacherGradeCourse { GradeId = g.GradeId, CourseId = g.CourseId }).ToArray()
            });
        }

        /// <summary>The courses (subjects) a teacher counsels.</summary>
        [WebMethod]
        public MultCourseResult GetCourseByTeacherId(int version, int teacherId)
        {
            return Read(version, s => new MultCourseResult
            {
                CourseList = NeedUser(s, teacherId, Role.Teacher).CounselingCourseIds
                    .Select(id => s.Courses.FirstOrDefault(c => c.CourseId == id)).Where(c => c != null).Select(ToCourse).ToArray()
            });
        }

        [WebMethod]
        public Result UpdateCounselingCourse(int version, int teacherId, int[] courseIdList)
        {
            return Change(version, s =>
            {
                UserRow t = NeedUser(s, teacherId, Role.Teacher);
                List<int> ids = (courseIdList ?? new int[0]).Distinct().ToList();
                int unknown = ids.FirstOrDefault(id => !s.Courses.Any(c => c.CourseId == id));
                if (unknown != 0)
                    Refuse("没有编号为 " + unknown + " 的科目！");
                t.CounselingCourseIds = ids;
                return new Result();
            });
        }

        /// <summary>Teachers of an institute who counsel a course (subject).</summary>
        [WebMethod]
        public MultUserResult GetTeacherListByCourseId(int version, int instituteId, int courseId)
        {
            return Read(version, s =>
            {
                NeedUser(s, instituteId, Role.Institute);
                return new MultUserResult
                {
                    UserList = s.Users.Where(u => u.Role == Role.Teacher && u.InstituteId == instituteId && u.CounselingCourseIds.Contains(courseId))
                        .Select(u => ToUser(s, u)).ToArray()
                };
            });
        }

        // ---- helpers ----

        /// <summary>A profile needs a name; a new account must be free. Answers the trimmed account ("" keeps the old one).</summary>
        private static string CheckProfile(State s, UserRow user, string code, string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                Refuse("姓名不能为空！");
            code = (code ?? string.Empty).Trim();
            if (code.Length > 0 && s.Users.Any(u => u != user && string.Equals(u.Code, code, StringComparison.OrdinalIgnoreCase)))
                Refuse("该帐号已被使用！");
            return code;
        }

        /// <summary>Copies "{userId}{ext}" of an upload folder to images/head/ and returns its website path.</summary>
        private static string TakeHeadImage(State s, string folder, int userId)
        {
            string file = FindUploadedFile(s, folder, Path.GetFileNameWithoutExtension, userId.ToString());
            if (file == null)
                Refuse("没有找到上传的头像！");
            return Service.WriteFile("images/head/" + userId + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + Path.GetExtension(file).ToLowerInvariant(), File.ReadAllBytes(file));
        }

        /// <summary>The user with that id (and role, when given), or a refusal.</summary>
        private static UserRow NeedUser(State s, int userId, string role)
        {
            UserRow user = s.User(userId);
            if (user == null || role != null && user.Role != role)
            {
                string what = role == Role.Teacher ? "老师" : role == Role.Student ? "学生" : role == Role.Institute ? "机构" : "用户";
                Refuse("没有编号为 " + userId + " 的" + what + "！");
            }
            return user;
        }

        private static UserType UserTypeOf(UserRow user)
        {
            UserType type;
            return Enum.TryParse(user.Role, out type) ? type : UserType.Student;
        }

        private static User ToUser(State s, UserRow u)
        {
            return new User
            {
                UserId = u.UserId, Name = u.Name, HeadImagePath = u.HeadImagePath ?? s.DefaultHeadImagePath,
                WebSiteId = u.WebSiteId, SurplusCoinMoney = u.SurplusCoinMoney, Sex = u.Sex, Tel = u.Tel
            };
        }

        private static UserInfo ToUserInfo(State s, UserRow u)
        {
            return new UserInfo
            {
                UserId = u.UserId, Name = u.Name, HeadImagePath = u.HeadImagePath ?? s.DefaultHeadImagePath,
                WebSiteId = u.WebSiteId, SurplusCoinMoney = u.SurplusCoinMoney,
                Code = u.Code, Password = u.Password, Sex = u.Sex, Tel = u.Tel, Address = u.Address,
                ProvincesId = u.ProvincesId, CityId = u.CityId, DistrictId = u.DistrictId
            };
        }
    }
}
