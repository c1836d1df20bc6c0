// Stand-in for the remote SOAP service MyWebService.asmx: classrooms. The teacher opens a lesson's room
// (TeacherGetCourseRoomId); students and visitors join it (StudentGetCourseRoomId). Each stay in a room is one
// UserOnRoomId record (enter time, leave time, role, video quality, charging): SwitchOnRoomState closes one and
// opens the next, LeaveRoom closes it, EndLessons also ends the lesson and closes everyone's records.
using System;
using System.Linq;
using System.Web.Services;
using LanriLor.WebReference;

namespace LanriLor.Stubs.WebService
{
    public partial class MyWebService
    {
        /// <summary>The teacher enters his lesson: the lesson's room (opened now if need be) and a new stay record.</summary>
        [WebMethod]
        public TeacherCourseRoomResult TeacherGetCourseRoomId(int version, UserOnRoomInfo info)
        {
            return Change(version, s =>
            {
                if (info == null)
                    Refuse("没有进入教室的资料！");
                UserRow teacher = NeedUser(s, info.UserId, Role.Teacher);
                LessonRow lesson = NeedOpenLesson(s, info.LessonsId);
                TeacherCourseRow course = s.TeacherCourse(lesson.TeacherCourseId);
                if (course == null || course.TeacherId != teacher.UserId)
                    Refuse("这不是您的课程！");
                if (lesson.RoomId == 0)
                    lesson.RoomId = s.NewId();
                lesson.VideoQuality = info.VideoQuality.ToString();
                UserOnRoomRow stay = Enter(s, lesson, teacher.UserId, info.OnRoomType.ToString(), lesson.VideoQuality, null);
                return new TeacherCourseRoomResult { RoomId = lesson.RoomId, UserOnRoomId = stay.UserOnRoomId };
            });
        }

        /// <summary>
        /// A student of the lesson (accepted on the course), or a visitor or parent (open courses only), enters a room the teacher has opened; the
        /// answer carries the teacher's video quality.
        /// </summary>
        [WebMethod]
        public StudentCourseRoomResult StudentGetCourseRoomId(int version, int studentId, int lessonsId)
        {
            return Change(version, s =>
            {
                UserRow user = NeedUser(s, studentId, null);
                LessonRow lesson = NeedOpenLesson(s, lessonsId);
                TeacherCourseRow course = s.TeacherCourse(lesson.TeacherCourseId);
                OnRoomType type;
                if (IsAuditor(user))
                {
                    if (course == null || !course.IsOpen)
                        Refuse("该课程不对外开放！");
                    type = OnRoomType.Visitor;
                }
                else
                {
                    if (user.Role != Role.Student || course == null
                        || !course.Students.Any(x => x.StudentId == user.UserId && x.AcceptType == Accepttype.Accept.ToString())
                        || !IsLessonStudent(lesson, user.UserId))
                        Refuse("您不是这节课的学生！");
                    type = OnRoomType.Student;
                }
                if (lesson.RoomId == 0)
                    Refuse("老师还没有开课，请稍后再进入！");
                if (type == OnRoomType.Visitor)
                    course.AuditCount++;
                UserOnRoomRow stay = Enter(s, lesson, user.UserId, type.ToString(), lesson.VideoQuality, null);
                return new StudentCourseRoomResult { RoomId = lesson.RoomId, UserOnRoomId = stay.UserOnRoomId, VideoQuality = ParseQuality(lesson.VideoQuality) };
            });
        }

        /// <summary>Closes the stay and opens a new one in the same room with the new role, quality and charging; its id answers.</summary>
        [WebMethod]
        public IdResult SwitchOnRoomState(int version, OnRoomStateInfo info)
        {
            return Change(version, s =>
            {
                if (info == null)
                    Refuse("没有状态资料！");
                UserOnRoomRow old = NeedStay(s, info.UserOnRoomId);
                LessonRow lesson = s.Lesson(old.LessonsId);
                if (lesson == null || lesson.IsEnd)
                    Refuse("这节课已结束！");
                old.LeaveTime = DateTime.Now;
                UserOnRoomRow stay = Enter(s, lesson, old.UserId, info.OnRoomType.ToString(),
                    info.VideoQuality.ToString(), info.ChargingType.ToString());
                if (s.User(old.UserId) != null && s.User(old.UserId).Role == Role.Teacher)
                    lesson.VideoQuality = stay.VideoQuality;
                return new IdResult { Id = stay.UserOnRoomId };
            });
        }

        [WebMethod]
        public Result LeaveRoom(int version, int userOnRoomId)
        {
            return Change(version, s =>
            {
                UserOnRoomRow stay = NeedStay(s, userOnRoomId);
                if (!stay.LeaveTime.HasValue)
                    stay.LeaveTime = DateTime.Now;
                return new Result();
            });
        }

        /// <summary>The teacher ends the lesson: it is over, and every stay in its room is closed.</summary>
        [WebMethod]
        public Result EndLessons(int version, int userOnRoomId)
        {
            return Change(version, s =>
            {
                UserOnRoomRow stay = NeedStay(s, userOnRoomId);
                UserRow user = s.User(stay.UserId);
                if (user == null || user.Role != Role.Teacher)
                    Refuse("只有老师可以结束课程！");
                LessonRow lesson = s.Lesson(stay.LessonsId);
                if (lesson == null)
                    Refuse("没有这节课！");
                DateTime now = DateTime.Now;
                lesson.IsEnd = true;
                // Ended before its planned end: the lesson's end becomes now.
                if (lesson.EndTime > now && lesson.StartTime < now)
                    lesson.Minutes = Math.Max(1, (int)Math.Ceiling((now - lesson.StartTime).TotalMinutes));
                foreach (UserOnRoomRow row in s.UserOnRooms.Where(r => r.LessonsId == lesson.LessonsId && !r.LeaveTime.HasValue))
                    row.LeaveTime = now;
                return new Result();
            });
        }

        /// <summary>Minutes a visitor has been in class on this stay (0 for an unknown stay).</summary>
        [WebMethod]
        public double GetVisitorLessonsTime(int userOnRoomId)
        {
            return Store.Read(s =>
            {
                UserOnRoomRow stay = s.UserOnRooms.FirstOrDefault(r => r.UserOnRoomId == userOnRoomId);
                if (stay == null)
                    return 0.0;
                return ((stay.LeaveTime ?? DateTime.Now) - stay.EnterTime).TotalMinutes;
            });
        }

        // ---- helpers ----

        /// <summary>A lesson that can be entered: not over; at most 60 minutes before its start.</summary>
        private static LessonRow NeedOpenLesson(State s, int lessonsId)
        {
            LessonRow lesson = s.Lesson(lessonsId);
            if (lesson == null)
                Refuse("没有编号为 " + lessonsId + " 的课时！");
            DateTime now = DateTime.Now;
            if (IsOver(lesson, now))
                Refuse("这节课已结束！");
            if (lesson.StartTime.AddMinutes(-60) > now)
                Refuse("距离上课时间超过60分钟，还不能进入课堂！");
            return lesson;
        }

        private static UserOnRoomRow NeedStay(State s, int userOnRoomId)
        {
            UserOnRoomRow stay = s.UserOnRooms.FirstOrDefault(r => r.UserOnRoomId == userOnRoomId);
            if (stay == null)
                Refuse("没有编号为 " + userOnRoomId + " 的进入记录！");
            return stay;
        }

        private static UserOnRoomRow Enter(State s, LessonRow lesson, int userId, string onRoomType, string videoQuality, string chargingType)
        {
            UserOnRoomRow stay = new UserOnRoomRow
            {
                UserOnRoomId = s.NewId(), LessonsId = lesson.LessonsId, RoomId = lesson.RoomId, UserId = userId, OnRoomType = onRoomType,
                VideoQuality = videoQuality, ChargingType = chargingType, EnterTime = DateTime.Now
            };
            s.UserOnRooms.Add(stay);
            return stay;
        }

        private static VideoQuality ParseQuality(string value)
        {
            VideoQuality quality;
            return Enum.TryParse(value, out quality) ? quality : VideoQuality.FreeAdmission;
        }
    }
}
