// Data types exchanged with the web service MyWebService (SOAP, namespace http://tempuri.org/), in the
// shape the callers in src/ read and write them. Shared source: the stand-in server in stubs/WebService
// compiles this file, Reference.cs and src/Entity/UserInfo.cs, so both ends serialize the same classes.
// Arrays, never null in answers (callers read .Length). Enums travel by name.
#pragma warning disable 1591

namespace LanriLor.WebReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>身份。TrainingInstitute 为培训机构（登录后打开机构主界面）；其余的整数值进入 AnyChat 登录串，保持顺序。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public enum UserType { Teacher, Student, Visitor, Parent, TrainingInstitute }

    /// <summary>视频质量（ConfigUtility 的五档）。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public enum VideoQuality { FreeAdmission, HighFreeAdmission, High, HighFluent, VeryHighFluent }

    /// <summary>
    /// Members take the implicit values 0 to 7 in declaration order, with Free as 0 and TestFree as
    /// 7. 0 is also the value of an unset ChargingType field, so an OnRoomStateInfo built without
    /// setting it carries Free.
    /// </summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public enum ChargingType { Free, Charging, General, Patrol, Normal, FreeMinutes, OnlyOne, TestFree }

    /// <summary>
    /// Administrator is 0, the value an unset OnRoomType field holds. UserOnRoomInfo and
    /// OnRoomStateInfo send it unless the caller sets another member.
    /// </summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public enum OnRoomType { Administrator, Student, Visitor }

    /// <summary>学生对课程邀请的答复。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public enum Accepttype { NoConfirm, Accept, Refuse }

    /// <summary>作业文件的种类。Image 是 Picture 的另一个名字（机构提交作业的界面这样叫），线上只传 Picture。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public enum HomeworkType { Picture, Video, [XmlIgnore] Image = Picture }

    /// <summary>
    /// Course is 0 and Homework is 1, so Course is the value of any unset RoomType field.
    /// </summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public enum RoomType { Course, Homework }

    /// <summary>每个应答共有的结果：成功与否、客户端版本是否为当前版本、失败时的提示。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class Result
    {
        /// <summary>
        /// Defaults to false, so an answer that never sets it reads as a failure.
        /// WebRequestUtility.Call passes it to WebUtility.Check, and UtilVideoFile reports
        /// ErrorPrompt when it is false. XmlSerializer writes public read-write properties, which
        /// is why every field in these classes has both get and set.
        /// </summary>
        public bool IsSuccess { get; set; }
        /// <summary>
        /// Also false by default. UtilVideoFile checks it before IsSuccess and, when it is false,
        /// uses PubUtility.OldVersionPrompt instead of the server's prompt.
        /// </summary>
        public bool IsCurrentVersion { get; set; }
        /// <summary>
        /// UtilVideoFile copies it into its own result on failure, and Call hands it to
        /// WebUtility.Check together with the two flags.
        /// </summary>
        public string ErrorPrompt { get; set; }
    }

    /// <summary>
    /// Adds one integer to the common result, and an unset Id reads as 0. [Serializable] matters
    /// only to runtime serialization; XmlSerializer ignores it.
    /// </summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class IdResult : Result
    {
        public int Id { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class HelpTxtResult : Result
    {
        /// <summary>
        /// Carries one text field beside the common result fields.
        /// </summary>
        public string HelpTxt { get; set; }
    }

    // ---- users ----

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class User
    {
        /// <summary>
        /// FrmManageStudent copies this into StudentRegisterInfo.StudentId, where any nonzero value
        /// makes the grid row read-only.
        /// </summary>
        public int UserId { get; set; }
        public string Name { get; set; }
        public string HeadImagePath { get; set; }
        public int WebSiteId { get; set; }
        /// <summary>
        /// decimal keeps the balance exact in base ten, unlike float or double.
        /// </summary>
        public decimal SurplusCoinMoney { get; set; }
        /// <summary>
        /// Plain text. The student page accepts only 男 or 女 for new students, but shows values read
        /// from the server as they come.
        /// </summary>
        public string Sex { get; set; }
        /// <summary>
        /// The student page requires a new student's number to be 11 digits after trimming.
        /// </summary>
        public string Tel { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class UserResult : Result
    {
        public User User { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultUserResult : Result
    {
        /// <summary>
        /// FrmManageStudent stores this array in its request object and builds one grid row per
        /// element.
        /// </summary>
        public User[] UserList { get; set; }
    }

    /// <summary>用户的全部资料（帐号、密码、联系方式与地区）。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class UserInfoResult : Result
    {
        /// <summary>
        /// Holds the LanriLor.Entity.UserInfo type, not the User class of this file, even though
        /// the property is named User.
        /// </summary>
        public LanriLor.Entity.UserInfo User { get; set; }
    }

    /// <summary>登录结果：用户资料与身份。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class LoginResult : UserInfoResult
    {
        /// <summary>
        /// Inherits IsSuccess, IsCurrentVersion, ErrorPrompt and User through UserInfoResult. An
        /// unset UserType reads as Teacher, the enum's value 0.
        /// </summary>
        public UserType UserType { get; set; }
    }

    /// <summary>
    /// Unlike StudentRegisterInfo, this carries Code, Password and a UserType, and has no id field.
    /// </summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class RegisterInfo
    {
        public string Code { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Sex { get; set; }
        public string Tel { get; set; }
        /// <summary>
        /// When unset it sends Teacher, value 0; TrainingInstitute is value 4.
        /// </summary>
        public UserType UserType { get; set; }
    }

    /// <summary>名册中的一个学生（课程学生、机构学生）；StudentId 为 0 时按电话找到或注册。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class StudentRegisterInfo
    {
        /// <summary>
        /// An int that starts at 0, so a row created with new StudentRegisterInfo(), as the add
        /// button does, counts as a new student on the manage page.
        /// </summary>
        public int StudentId { get; set; }
        public string Name { get; set; }
        public string Sex { get; set; }
        /// <summary>
        /// The manage page trims this and Name before sending, and leaves Sex as entered.
        /// </summary>
        public string Tel { get; set; }
    }

    /// <summary>
    /// TeacherInfo repeats all nine of these profile fields and adds name, contact, region, account
    /// and upload fields.
    /// </summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class Teacher
    {
        public int TeacherId { get; set; }
        public int TeacherYear { get; set; }
        public int SchoolId { get; set; }
        public string TenureSchool { get; set; }
        public int TeachIdentityId { get; set; }
        public int ProfessionalTitlesId { get; set; }
        public string SelfIntroduction { get; set; }
        public string PersonalLabel { get; set; }
        public bool IsOpen { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TeacherResult : Result
    {
        public Teacher Teacher { get; set; }
    }

    /// <summary>老师资料的修改（UpdateTeacher）。UploadImagePath 为头像所在的上传文件夹，IsUploadImage 时有效。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TeacherInfo
    {
        public int TeacherId { get; set; }
        /// <summary>
        /// Code and Password travel in the same object as the profile fields.
        /// </summary>
        public string Code { get; set; }
        public string Name { get; set; }
        public string Tel { get; set; }
        public string Password { get; set; }
        public int TeacherYear { get; set; }
        public int SchoolId { get; set; }
        public string TenureSchool { get; set; }
        public int TeachIdentityId { get; set; }
        public int ProfessionalTitlesId { get; set; }
        public string Sex { get; set; }
        /// <summary>
        /// Each region level is sent both as an id and as a name: ProvincesId with Provinces,
        /// CityId with City, and DistrictId with District.
        /// </summary>
        public int ProvincesId { get; set; }
        public string Provinces { get; set; }
        public int CityId { get; set; }
        public string City { get; set; }
        public int DistrictId { get; set; }
        public string District { get; set; }
        public string Address { get; set; }
        public string SelfIntroduction { get; set; }
        public string PersonalLabel { get; set; }
        public bool IsOpen { get; set; }
        public bool IsUploadImage { get; set; }
        public string UploadImagePath { get; set; }
        /// <summary>
        /// Arrays of certificates and of grade and course pairs, sent together with the profile.
        /// </summary>
        public TeacherCertificates[] TeacherCertificatesList { get; set; }
        public TeacherGradeCourse[] TeacherGradeCourseList { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TeacherCertificates
    {
        public int TeacherCertificatesId { get; set; }
        public string Name { get; set; }
        public string ImagePath { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultTeacherCertificatesResult : Result
    {
        /// <summary>
        /// Wraps the certificate array with the common result fields. Every Mult…Result class in
        /// this file extends Result and holds at least one array.
        /// </summary>
        public TeacherCertificates[] TeacherCertificatesList { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TeacherGradeCourse
    {
        /// <summary>
        /// A pair made of a GradeId and a CourseId, the same id kinds that Grade and Course carry.
        /// </summary>
        public int GradeId { get; set; }
        public int CourseId { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultTeacherGradeCourseResult : Result
    {
        public TeacherGradeCourse[] TeacherGradeCourseList { get; set; }
    }

    // ---- reference tables ----

    /// <summary>年级；Level 1 为学段（小学、初中…），其下的年级以 ParentId 指向它。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class Grade
    {
        public int GradeId { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        public int ParentId { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultGradeResult : Result
    {
        public Grade[] GradeList { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class Course
    {
        public int CourseId { get; set; }
        public string Name { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultCourseResult : Result
    {
        public Course[] CourseList { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class Provinces
    {
        public int ProvincesId { get; set; }
        public string Name { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultProvincesResult : Result
    {
        public Provinces[] ProvincesList { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class City
    {
        public int CityId { get; set; }
        public string Name { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultCityResult : Result
    {
        public City[] CityList { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class District
    {
        public int DistrictId { get; set; }
        public string Name { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultDistrictResult : Result
    {
        public District[] DistrictList { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class School
    {
        public int SchoolId { get; set; }
        public string Name { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultSchoolResult : Result
    {
        public School[] SchoolList { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TeachIdentity
    {
        /// <summary>
        /// TeachIdentity names its id Id, while the other reference tables repeat the type name in
        /// the id property, as in GradeId, SchoolId and CityId.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultTeachIdentityResult : Result
    {
        public TeachIdentity[] TeachIdentityList { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class ProfessionalTitles
    {
        public int ProfessionalTitlesId { get; set; }
        public string Name { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultProfessionalTitlesResult : Result
    {
        public ProfessionalTitles[] ProfessionalTitlesList { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TeachingLanguage
    {
        public int TeachingLanguageId { get; set; }
        public string Name { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class CourseNature
    {
        public int CourseNatureId { get; set; }
        public string Name { get; set; }
    }

    // ---- courses and lessons ----

    /// <summary>老师的一门课程。StudentIdList 为课程的学生；IsUploadImage 时 UploadImagePath 为新课程图片所在的上传文件夹（UpdateTeacherCourse）。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TeacherCourse
    {
        public int TeacherCourseId { get; set; }
        public int TeacherId { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        public string CourseImagePath { get; set; }
        public int GradeId { get; set; }
        public int CourseId { get; set; }
        public int CourseNatureId { get; set; }
        public int TeachingLanguageId { get; set; }
        public bool IsOpen { get; set; }
        /// <summary>
        /// Ids of the course's students as a plain int array. TeacherCourseResult also returns the
        /// roster as StudentRegisterInfo rows with names and phone numbers.
        /// </summary>
        public int[] StudentIdList { get; set; }
        public bool IsUploadImage { get; set; }
        public string UploadImagePath { get; set; }
    }

    /// <summary>一门课程的全部资料：课程、学生名册与课件。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TeacherCourseResult : Result
    {
        public TeacherCourse TeacherCourse { get; set; }
        /// <summary>
        /// Roster rows with StudentId, Name, Sex and Tel, the same type that FrmManageStudent
        /// edits.
        /// </summary>
        public StudentRegisterInfo[] StudentList { get; set; }
        public Courseware[] CoursewareList { get; set; }
    }

    /// <summary>课程列表中的一门课程及其当前（或下一次）课时。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class StartCourseLessons
    {
        public int TeacherCourseId { get; set; }
        public int RoomId { get; set; }
        public int LessonsId { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        public string TeacherName { get; set; }
        public string CourseImagePath { get; set; }
        public int AuditCount { get; set; }
        public int LessonsCount { get; set; }
        public int CurrentSequence { get; set; }
        public DateTime CurrentDateTime { get; set; }
        public DateTime EndTime { get; set; }
        public bool IsOpen { get; set; }
        public bool IsStop { get; set; }
        public bool NoLessons { get; set; }
        /// <summary>
        /// An unset AcceptType reads as NoConfirm, the enum's value 0.
        /// </summary>
        public Accepttype AcceptType { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultStartCourseLessonsResult : Result
    {
        public StartCourseLessons[] StartCourseLessonsList { get; set; }
    }

    /// <summary>一次课时。LessonsHour 为时长（小时），LessonsMinutes 为时长（分钟）。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class Lessons
    {
        public int LessonsId { get; set; }
        public int TeacherCourseId { get; set; }
        public int WebSiteId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// LessonsHour is a double and LessonsMinutes an int, so only the hour field can hold a
        /// fraction.
        /// </summary>
        public double LessonsHour { get; set; }
        public int LessonsMinutes { get; set; }
        public bool IsStart { get; set; }
        /// <summary>
        /// IsStart, IsAllStudent and IsWebSite also appear on LessonsInfo, so both lesson types
        /// carry the same three flags.
        /// </summary>
        public bool IsAllStudent { get; set; }
        public bool IsWebSite { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class StudentLessons
    {
        /// <summary>
        /// Links one lesson to one student by id. MultTeacherCourseAndTimeResult sends a list of
        /// these alongside the lessons and the students' User records.
        /// </summary>
        public int LessonsId { get; set; }
        public int StudentId { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultTeacherCourseAndTimeResult : Result
    {
        public DateTime Today { get; set; }
        public TeacherCourse[] TeacherCourseList { get; set; }
        public Lessons[] LessonsList { get; set; }
        public StudentLessons[] StudentLessonsList { get; set; }
        /// <summary>
        /// Students as User records, the same type that MultUserResult carries.
        /// </summary>
        public User[] StudentList { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultStudentCourseAndTimeResult : Result
    {
        public TeacherCourse[] TeacherCourseList { get; set; }
        public Lessons[] LessonsList { get; set; }
    }

    /// <summary>课程表保存时的一门课程（UpdateLessons）。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TeacherCourseInfo
    {
        public int TeacherCourseId { get; set; }
        public string Name { get; set; }
        public string CourseImagePath { get; set; }
        /// <summary>
        /// IsWebSite also appears on Lessons and LessonsInfo.
        /// </summary>
        public bool IsWebSite { get; set; }
    }

    /// <summary>课程表保存时的一次课时（UpdateLessons）；LessonsId 只在已开始的课时上有值。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class LessonsInfo
    {
        public int LessonsId { get; set; }
        public int TeacherCourseId { get; set; }
        public DateTime StartTime { get; set; }
        /// <summary>
        /// Here the duration is a single int, Minutes, while Lessons sends both LessonsHour and
        /// LessonsMinutes.
        /// </summary>
        public int Minutes { get; set; }
        public bool IsStart { get; set; }
        public bool IsAllStudent { get; set; }
        public bool IsWebSite { get; set; }
        public int[] StudentIdList { get; set; }
    }

    /// <summary>老师上过的一次课（历史课程）。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TeacherHistoryCourse
    {
        public int TeacherCourseId { get; set; }
        public int LessonsId { get; set; }
        public string Name { get; set; }
        public int Sequence { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Two counts sent as plain ints; the type does not derive one from the other.
        /// </summary>
        public int StudentCount { get; set; }
        public int AttendCount { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultTeacherHistoryCourseResult : Result
    {
        public TeacherHistoryCourse[] TeacherHistoryCourseList { get; set; }
    }

    /// <summary>学生上过的一次课（历史课程）。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class StudentHistoryCourse
    {
        public int TeacherCourseId { get; set; }
        public int LessonsId { get; set; }
        public string Name { get; set; }
        public string TeacherName { get; set; }
        public int Sequence { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// IsAttend is per student, whereas TeacherHistoryCourse carries StudentCount and
        /// AttendCount instead.
        /// </summary>
        public bool IsAttend { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultStudentHistoryCourseResult : Result
    {
        public StudentHistoryCourse[] StudentHistoryCourseList { get; set; }
    }

    // ---- rooms ----

    /// <summary>进入教室（TeacherGetCourseRoomId）。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class UserOnRoomInfo
    {
        public int LessonsId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// Unset enum fields send Administrator and FreeAdmission, the 0 members of OnRoomType and
        /// VideoQuality.
        /// </summary>
        public OnRoomType OnRoomType { get; set; }
        public VideoQuality VideoQuality { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TeacherCourseRoomResult : Result
    {
        public int RoomId { get; set; }
        /// <summary>
        /// The same kind of id that OnRoomStateInfo.UserOnRoomId names.
        /// </summary>
        public int UserOnRoomId { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class StudentCourseRoomResult : Result
    {
        public int RoomId { get; set; }
        public int UserOnRoomId { get; set; }
        /// <summary>
        /// Unlike the teacher's answer, the student's room answer also carries a VideoQuality.
        /// </summary>
        public VideoQuality VideoQuality { get; set; }
    }

    /// <summary>在教室中换身份、画质或计费方式（SwitchOnRoomState）：结束 UserOnRoomId 这条记录，开一条新的。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class OnRoomStateInfo
    {
        public int UserOnRoomId { get; set; }
        public OnRoomType OnRoomType { get; set; }
        public VideoQuality VideoQuality { get; set; }
        /// <summary>
        /// An unset ChargingType sends Free, the enum's value 0.
        /// </summary>
        public ChargingType ChargingType { get; set; }
    }

    // ---- files, courseware, videos ----

    /// <summary>上传用的临时文件夹：CreateTime.ToString("yyyy-MM-dd") + " " + UploadTempFileId。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class UploadTempFile
    {
        public int UploadTempFileId { get; set; }
        /// <summary>
        /// Example: id 42 gives a folder name made of the creation day in yyyy-MM-dd form, a space,
        /// and then 42.
        /// </summary>
        public DateTime CreateTime { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class UploadTimeFileResult : Result
    {
        public UploadTempFile UploadTempFile { get; set; }
    }

    /// <summary>课件；页图为 ImagePath + CoursewareId + "_nnn.png"（nnn 自 001 起）。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class Courseware
    {
        /// <summary>
        /// Example: CoursewareId 5 with page 3 gives ImagePath + "5_003.png".
        /// </summary>
        public int CoursewareId { get; set; }
        public int TeacherCourseId { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        public int PageCount { get; set; }
        public DateTime UploadTime { get; set; }
        public string ImagePath { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultCoursewareResult : Result
    {
        public Courseware[] CoursewareList { get; set; }
        /// <summary>
        /// Besides the list, the answer repeats the TeacherCourseId the list belongs to.
        /// </summary>
        public int TeacherCourseId { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class CoursewareResult : Result
    {
        public Courseware Courseware { get; set; }
    }

    /// <summary>课程的一段视频；VideoPath 为网站上的相对路径。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class CourseVideo
    {
        /// <summary>
        /// UtilVideoFile names the local copy as CourseVideoId plus the extension of VideoPath, and
        /// uses the id as the key in its result.
        /// </summary>
        public int CourseVideoId { get; set; }
        public int TeacherCourseId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// UtilVideoFile turns backslashes into slashes, trims leading slashes and prefixes
        /// PubUtility.website to build the download address. For example, \files\a.mp4 becomes the
        /// site address followed by files/a.mp4.
        /// </summary>
        public string VideoPath { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultCourseVideoResult : Result
    {
        /// <summary>
        /// UtilVideoFile treats a null array as an empty list.
        /// </summary>
        public CourseVideo[] VideoList { get; set; }
    }

    // ---- institute: groups and homework ----

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class TrainingGroup
    {
        public int TrainingGroupId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Holds only ids. MultTrainingGroupResult sends the institute's students as User records
        /// alongside the groups.
        /// </summary>
        public int[] StudentIdList { get; set; }
    }

    /// <summary>机构的分组与机构的全部学生。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultTrainingGroupResult : Result
    {
        public TrainingGroup[] TrainingGroupList { get; set; }
        /// <summary>
        /// The students are User records, each carrying UserId, Name, Sex and Tel among its fields.
        /// </summary>
        public User[] StudentList { get; set; }
    }

    /// <summary>一次作业（表格按属性名绑定列：HomeworkId、CourseId 隐藏）。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class Homework
    {
        public int HomeworkId { get; set; }
        public int CourseId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so a homework row can carry no submit time, and readers must check HasValue
        /// before using Value.
        /// </summary>
        public DateTime? SubmitTime { get; set; }
        public string CounselingName { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultHomeworkResult : Result
    {
        public Homework[] HomeworkList { get; set; }
    }

    /// <summary>一个学生的作业文件与批改文件（网站上的相对路径，文件名前 6 个字符为时间标记）。</summary>
    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class StudentHomework
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string SubmitFilePath { get; set; }
        public string CorrectFilePath { get; set; }
    }

    [Serializable, XmlType(Namespace = "http://tempuri.org/")]
    public class MultStudentHomeworkResult : Result
    {
        public StudentHomework[] StudentHomeworkList { get; set; }
    }
}
