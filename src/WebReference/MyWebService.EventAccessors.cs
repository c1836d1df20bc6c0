/*
 * Lets callers subscribe to and unsubscribe from the completion events of the MyWebService SOAP
 * client, which is a partial class derived from SoapHttpClientProtocol. Each event has explicit
 * add and remove accessors that forward the handler to its own backing member, so subscriptions
 * are stored there rather than in a compiler-generated field. No two events share a backing
 * member, so a handler attached to one event is never stored under another. The accessors only use
 * delegate += and -=, and add no locking, filtering or deduplication of their own.
 */
namespace LanriLor.WebReference {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class MyWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event GetStudentListByTeacherCourseIdCompletedEventHandler GetStudentListByTeacherCourseIdCompleted {
            // Attaching the same handler twice stores two entries; a later single removal takes
            // out only one, so the handler stays attached once.
            add { this.bp += value; }
            // Removing a handler that was never attached leaves the stored handlers unchanged
            // rather than throwing.
            remove { this.bp -= value; }
        }
        
        /// <remarks/>
        public event RegisterCompletedEventHandler RegisterCompleted {
            // This accessor and its remove partner must target the same member, or handlers added
            // here could never be detached.
            add { this.bq += value; }
            remove { this.bq -= value; }
        }
        
        /// <remarks/>
        public event SetTrainingStudentCompletedEventHandler SetTrainingStudentCompleted {
            // Adding a null handler through += leaves the stored handlers as they were.
            add { this.br += value; }
            remove { this.br -= value; }
        }
        
        /// <remarks/>
        public event GetTrainingGroupByInstituteIdCompletedEventHandler GetTrainingGroupByInstituteIdCompleted {
            // Each add combines the new handler with those already stored, keeping them in the
            // order they were attached.
            add { this.bs += value; }
            remove { this.bs -= value; }
        }
        
        /// <remarks/>
        public event GetCourseByTeacherIdCompletedEventHandler GetCourseByTeacherIdCompleted {
            // Attaching the same handler to several events stores a separate entry under each
            // event's own member.
            add { this.bt += value; }
            remove { this.bt -= value; }
        }
        
        /// <remarks/>
        public event UpdateCounselingCourseCompletedEventHandler UpdateCounselingCourseCompleted {
            // Detaching from this event affects only its own member and leaves the other events'
            // subscribers alone.
            add { this.bu += value; }
            remove { this.bu -= value; }
        }
        
        /// <remarks/>
        public event AddTrainingGroupStudentCompletedEventHandler AddTrainingGroupStudentCompleted {
            add { this.bv += value; }
            remove { this.bv -= value; }
        }
        
        /// <remarks/>
        public event UpdateTrainingGroupStudentCompletedEventHandler UpdateTrainingGroupStudentCompleted {
            add { this.bw += value; }
            remove { this.bw -= value; }
        }
        
        /// <remarks/>
        public event DeleteTrainingGroupCompletedEventHandler DeleteTrainingGroupCompleted {
            // Each subscription made here is kept until a matching removal subtracts the same
            // handler.
            add { this.bx += value; }
            remove { this.bx -= value; }
        }
        
        /// <remarks/>
        public event UpdateStudentCompletedEventHandler UpdateStudentCompleted {
            // Any new event added to this class needs its own member here, kept distinct from
            // every other event's.
            add { this.bz += value; }
            remove { this.bz -= value; }
        }
        
        /// <remarks/>
        public event UpdateTeacherCompletedEventHandler UpdateTeacherCompleted {
            add { this.ca += value; }
            remove { this.ca -= value; }
        }
        
        /// <remarks/>
        public event GetCourseListByTeacherIdCompletedEventHandler GetCourseListByTeacherIdCompleted {
            add { this.cb += value; }
            remove { this.cb -= value; }
        }
        
        /// <remarks/>
        public event EndLessonsCompletedEventHandler EndLessonsCompleted {
            add { this.cc += value; }
            remove { this.cc -= value; }
        }
        
        /// <remarks/>
        public event GetGradeCourseListByTeacherIdCompletedEventHandler GetGradeCourseListByTeacherIdCompleted {
            add { this.cd += value; }
            remove { this.cd -= value; }
        }
        
        /// <remarks/>
        public event GetCourseListByStudentIdCompletedEventHandler GetCourseListByStudentIdCompleted {
            add { this.ce += value; }
            remove { this.ce -= value; }
        }
        
        /// <remarks/>
        public event GetCourseListCompletedEventHandler GetCourseListCompleted {
            // The stored handlers keep their attachment order, and each remove takes out the most
            // recently added matching entry.
            add { this.cf += value; }
            remove { this.cf -= value; }
        }
        
        /// <remarks/>
        public event GetTeacherListCompletedEventHandler GetTeacherListCompleted {
            add { this.cg += value; }
            remove { this.cg -= value; }
        }
        
        /// <remarks/>
        public event GetTeacherListByCourseIdCompletedEventHandler GetTeacherListByCourseIdCompleted {
            add { this.ch += value; }
            remove { this.ch -= value; }
        }
        
        /// <remarks/>
        public event GetCounselingIdListByTeacherIdCompletedEventHandler GetCounselingIdListByTeacherIdCompleted {
            add { this.ci += value; }
            remove { this.ci -= value; }
        }
        
        /// <remarks/>
        public event GetCounselingIdListByInstituteIdCompletedEventHandler GetCounselingIdListByInstituteIdCompleted {
            add { this.cj += value; }
            remove { this.cj -= value; }
        }
        
        /// <remarks/>
        public event GetTrainingInstituteListCompletedEventHandler GetTrainingInstituteListCompleted {
            add { this.ck += value; }
            remove { this.ck -= value; }
        }
        
        /// <remarks/>
        public event GetGradeCourseListByGradeIdCompletedEventHandler GetGradeCourseListByGradeIdCompleted {
            // Attaching this handler has no effect on GetCourseListByGradeIdCompleted, which is
            // stored under a different member.
            add { this.cl += value; }
            remove { this.cl -= value; }
        }
        
        /// <remarks/>
        public event GetCourseListByGradeIdCompletedEventHandler GetCourseListByGradeIdCompleted {
            add { this.cm += value; }
            remove { this.cm -= value; }
        }
        
        /// <remarks/>
        public event GetCoureNatureListCompletedEventHandler GetCoureNatureListCompleted {
            add { this.cn += value; }
            remove { this.cn -= value; }
        }
        
        /// <remarks/>
        public event AddCoursewareCompletedEventHandler AddCoursewareCompleted {
            add { this.co += value; }
            remove { this.co -= value; }
        }
        
        /// <remarks/>
        public event DeleteCoursewareCompletedEventHandler DeleteCoursewareCompleted {
            add { this.cp += value; }
            remove { this.cp -= value; }
        }
        
        /// <remarks/>
        public event GetGradeListCompletedEventHandler GetGradeListCompleted {
            // Add and remove here follow the same pairing rule as every other event in this class.
            add { this.cq += value; }
            // Removing all handlers here leaves no subscribers for this event.
            remove { this.cq -= value; }
        }
    }
}
