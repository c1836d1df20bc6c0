#pragma warning disable 1591

namespace LanriLor.WebReference {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class SendMessage {
        
        private string nameField;        
        private string phoneNumField;        
        private string courseNameField;        
        private string startTimeField;

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string PhoneNum {
            get {
                return this.phoneNumField;
            }
            set {
                this.phoneNumField = value;
            }
        }
        
        public string CourseName {
            get {
                return this.courseNameField;
            }
            set {
                this.courseNameField = value;
            }
        }
        
        public string StartTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class HomeworkRoom {
        
        private int roomIdField;
        
        private int attendCountField;
        
        private int auditCountField;
        
        private string passwordField;

        public int RoomId {
            get {
                return this.roomIdField;
            }
            set {
                this.roomIdField = value;
            }
        }
        
        public int AttendCount {
            get {
                return this.attendCountField;
            }
            set {
                this.attendCountField = value;
            }
        }
        
        public int AuditCount {
            get {
                return this.auditCountField;
            }
            set {
                this.auditCountField = value;
            }
        }
        
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class HomeworkRoomResult {
        
        private Result resultField;
        
        private HomeworkRoom roomField;

        public Result Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        public HomeworkRoom Room {
            get {
                return this.roomField;
            }
            set {
                this.roomField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LookupHomeworkResult {
        
        private int totalCountField;
        
        private Homework[] lookupHomeworkListField;

        public int TotalCount {
            get {
                return this.totalCountField;
            }
            set {
                this.totalCountField = value;
            }
        }
        
        public Homework[] LookupHomeworkList {
            get {
                return this.lookupHomeworkListField;
            }
            set {
                this.lookupHomeworkListField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class HomeworkInfo {
        
        private int homeworkIdField;
        
        private string nameField;
        
        private string contentField;
        
        private string passwordField;
        
        private int attendCountField;
        
        private int auditCountField;
        
        private System.DateTime startTimeField;
        
        private int gradeIdField;
        
        private int courseIdField;
        
        private bool isOpenField;

        public int HomeworkId {
            get {
                return this.homeworkIdField;
            }
            set {
                this.homeworkIdField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public int AttendCount {
            get {
                return this.attendCountField;
            }
            set {
                this.attendCountField = value;
            }
        }
        
        public int AuditCount {
            get {
                return this.auditCountField;
            }
            set {
                this.auditCountField = value;
            }
        }
        
        public System.DateTime StartTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }
        
        public int GradeId {
            get {
                return this.gradeIdField;
            }
            set {
                this.gradeIdField = value;
            }
        }
        
        public int CourseId {
            get {
                return this.courseIdField;
            }
            set {
                this.courseIdField = value;
            }
        }
        
        public bool IsOpen {
            get {
                return this.isOpenField;
            }
            set {
                this.isOpenField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class AddHomeworkInfo {
        
        private HomeworkInfo homeworkField;
        
        private Courseware[] coursewareListField;

        public HomeworkInfo Homework {
            get {
                return this.homeworkField;
            }
            set {
                this.homeworkField = value;
            }
        }
        
        public Courseware[] CoursewareList {
            get {
                return this.coursewareListField;
            }
            set {
                this.coursewareListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ConvertProgressResult {
        
        private int currentPageNumField;
        
        private int endPageNumField;
        
        private bool isCurrentVersionField;
        
        private bool isFinishField;

        public int CurrentPageNum {
            get {
                return this.currentPageNumField;
            }
            set {
                this.currentPageNumField = value;
            }
        }
        
        public int EndPageNum {
            get {
                return this.endPageNumField;
            }
            set {
                this.endPageNumField = value;
            }
        }
        
        public bool IsCurrentVersion {
            get {
                return this.isCurrentVersionField;
            }
            set {
                this.isCurrentVersionField = value;
            }
        }
        
        public bool IsFinish {
            get {
                return this.isFinishField;
            }
            set {
                this.isFinishField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class TStudent {
        
        private string studentNameField;

        public string studentName {
            get {
                return this.studentNameField;
            }
            set {
                this.studentNameField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class StudentCourseAndTimeResult {
        
        private TeacherCourse[] teacherCourseListField;
        
        private Lessons[] lessonsListField;

        public TeacherCourse[] TeacherCourseList {
            get {
                return this.teacherCourseListField;
            }
            set {
                this.teacherCourseListField = value;
            }
        }
        
        public Lessons[] LessonsList {
            get {
                return this.lessonsListField;
            }
            set {
                this.lessonsListField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class TeacherCourseLessons : TeacherCourse {
        
        private int lessonsIdField;
        
        private bool noLessonsField;
        
        private int roomIdField;
        
        private bool isStartField;
        
        private int currentSequenceField;
        
        private System.DateTime currentDateTimeField;
        
        private System.DateTime endTimeField;

        public int LessonsId {
            get {
                return this.lessonsIdField;
            }
            set {
                this.lessonsIdField = value;
            }
        }
        
        public bool NoLessons {
            get {
                return this.noLessonsField;
            }
            set {
                this.noLessonsField = value;
            }
        }
        
        public int RoomId {
            get {
                return this.roomIdField;
            }
            set {
                this.roomIdField = value;
            }
        }
        
        public bool IsStart {
            get {
                return this.isStartField;
            }
            set {
                this.isStartField = value;
            }
        }
        
        public int CurrentSequence {
            get {
                return this.currentSequenceField;
            }
            set {
                this.currentSequenceField = value;
            }
        }
        
        public System.DateTime CurrentDateTime {
            get {
                return this.currentDateTimeField;
            }
            set {
                this.currentDateTimeField = value;
            }
        }
        
        public System.DateTime EndTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class TeacherCourseAndTimeResult {
        
        private System.DateTime todayField;
        
        private TeacherCourse[] teacherCourseListField;
        
        private Lessons[] lessonsListField;
        
        private StudentLessons[] studentLessonsListField;
        
        private User[] studentListField;

        public System.DateTime Today {
            get {
                return this.todayField;
            }
            set {
                this.todayField = value;
            }
        }
        
        public TeacherCourse[] TeacherCourseList {
            get {
                return this.teacherCourseListField;
            }
            set {
                this.teacherCourseListField = value;
            }
        }
        
        public Lessons[] LessonsList {
            get {
                return this.lessonsListField;
            }
            set {
                this.lessonsListField = value;
            }
        }
        
        public StudentLessons[] StudentLessonsList {
            get {
                return this.studentLessonsListField;
            }
            set {
                this.studentLessonsListField = value;
            }
        }
        
        public User[] StudentList {
            get {
                return this.studentListField;
            }
            set {
                this.studentListField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class CourseRoom {
        
        private int roomIdField;
        
        private int attendCountField;
        
        private int auditCountField;
        
        private int hourField;
        
        private int minuteField;
        
        private int secondField;

        public int RoomId {
            get {
                return this.roomIdField;
            }
            set {
                this.roomIdField = value;
            }
        }
        
        public int AttendCount {
            get {
                return this.attendCountField;
            }
            set {
                this.attendCountField = value;
            }
        }
        
        public int AuditCount {
            get {
                return this.auditCountField;
            }
            set {
                this.auditCountField = value;
            }
        }
        
        public int Hour {
            get {
                return this.hourField;
            }
            set {
                this.hourField = value;
            }
        }
        
        public int Minute {
            get {
                return this.minuteField;
            }
            set {
                this.minuteField = value;
            }
        }
        
        public int Second {
            get {
                return this.secondField;
            }
            set {
                this.secondField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class CourseRoomResult {
        
        private Result resultField;
        
        private UserType userTypeField;
        
        private int userOnRoomIdField;
        
        private CourseRoom roomField;
        
        private VideoQuality videoQualityField;

        public Result Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        public UserType UserType {
            get {
                return this.userTypeField;
            }
            set {
                this.userTypeField = value;
            }
        }
        
        public int UserOnRoomId {
            get {
                return this.userOnRoomIdField;
            }
            set {
                this.userOnRoomIdField = value;
            }
        }
        
        public CourseRoom Room {
            get {
                return this.roomField;
            }
            set {
                this.roomField = value;
            }
        }
        
        public VideoQuality VideoQuality {
            get {
                return this.videoQualityField;
            }
            set {
                this.videoQualityField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LookupRoom {
        
        private int roomIdField;
        
        private string nameField;
        
        private string contentField;
        
        private int attendCountField;
        
        private int auditCountField;
        
        private string passwordField;
        
        private RoomType roomTypeField;

        public int RoomId {
            get {
                return this.roomIdField;
            }
            set {
                this.roomIdField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        public int AttendCount {
            get {
                return this.attendCountField;
            }
            set {
                this.attendCountField = value;
            }
        }
        
        public int AuditCount {
            get {
                return this.auditCountField;
            }
            set {
                this.auditCountField = value;
            }
        }
        
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public RoomType RoomType {
            get {
                return this.roomTypeField;
            }
            set {
                this.roomTypeField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LookupRoomResult {
        
        private Result resultField;
        
        private LookupRoom roomField;

        public Result Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        public LookupRoom Room {
            get {
                return this.roomField;
            }
            set {
                this.roomField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class EditTeacherCourseResult {
        
        private int lessonsIdField;
        
        private int currentSequenceField;

        public int LessonsId {
            get {
                return this.lessonsIdField;
            }
            set {
                this.lessonsIdField = value;
            }
        }
        
        public int CurrentSequence {
            get {
                return this.currentSequenceField;
            }
            set {
                this.currentSequenceField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LessonsResult {
        
        private Result resultField;
        
        private TeacherCourse teacherCourseField;
        
        private Lessons lessonsField;

        public Result Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        public TeacherCourse TeacherCourse {
            get {
                return this.teacherCourseField;
            }
            set {
                this.teacherCourseField = value;
            }
        }
        
        public Lessons Lessons {
            get {
                return this.lessonsField;
            }
            set {
                this.lessonsField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LookupCourseResult {
        
        private int totalCountField;
        
        private TeacherCourseLessons[] lookupCourseListField;

        public int TotalCount {
            get {
                return this.totalCountField;
            }
            set {
                this.totalCountField = value;
            }
        }
        
        public TeacherCourseLessons[] LookupCourseList {
            get {
                return this.lookupCourseListField;
            }
            set {
                this.lookupCourseListField = value;
            }
        }
    }
}

#pragma warning restore 1591
