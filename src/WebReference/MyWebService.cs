#pragma warning disable 1591

namespace LanriLor.WebReference {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2558.0")]
    [DebuggerStepThrough()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="MyWebServiceSoap", Namespace="http://tempuri.org/")]
    public partial class MyWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback IsOldVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHelpTxtOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTeachIdentityListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProfessionalTitlesListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSchoolListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProvincesListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCityListByProvincesIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDistrictListByCityIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStudentByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoginOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTeacherByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCertificatesListByTeacherIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStudentListByTeacherIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStudentListByInstituteIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStudentListByGroupIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStudentListByTeacherCourseIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetTrainingStudentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTrainingGroupByInstituteIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCourseByTeacherIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCounselingCourseOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddTrainingGroupStudentOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateTrainingGroupStudentOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteTrainingGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateStudentOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateTeacherOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCourseListByTeacherIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback EndLessonsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGradeCourseListByTeacherIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCourseListByStudentIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCourseListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTeacherListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTeacherListByCourseIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCounselingIdListByTeacherIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCounselingIdListByInstituteIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTrainingInstituteListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGradeCourseListByGradeIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCourseListByGradeIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCoureNatureListOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddCoursewareOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCoursewareOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGradeListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCourseNatureListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTeachingLanguageListOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddTempTeacherCourseOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddTeacherCourseOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCounselingTeacherByInstituteIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCounselingTeacherByTeacherIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateTeacherCourseOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCoursewareOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateLessonsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTeacherCourseByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCoursewareByWebSiteIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteTeacherCourseOperationCompleted;
        
        private System.Threading.SendOrPostCallback TeacherGetCourseRoomIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback StudentGetCourseRoomIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCourseTimeByTeacherIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCourseTimeByStudentIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHistoryCoursesByStudentIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHistoryCoursesByTeacherIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCoursewareListByTeacherCourseIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHomeworkListByTeacherIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHomeworkListByInstituteIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStudentHomeworkListByHomeworkIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCoursewareByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SwitchOnRoomStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback LeaveRoomOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetOnlineResultOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTeacherSurplusCoinMoneyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVisitorLessonsTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAccepttypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback CompleteUploadHomeworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback CompleteCorrectHomeworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback FinishHomeworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUploadFileIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddVideoOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteVideoOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteVideoByCourseIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVideoListByCourseIdOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public MyWebService() {
            this.Url = global::LanriLor.Properties.Settings.Default.LanriLor_WebReference_MyWebService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event IsOldVersionCompletedEventHandler IsOldVersionCompleted;
        
        /// <remarks/>
        public event GetHelpTxtCompletedEventHandler GetHelpTxtCompleted;
        
        /// <remarks/>
        public event GetTeachIdentityListCompletedEventHandler GetTeachIdentityListCompleted;
        
        /// <remarks/>
        public event GetProfessionalTitlesListCompletedEventHandler GetProfessionalTitlesListCompleted;
        
        /// <remarks/>
        public event GetSchoolListCompletedEventHandler GetSchoolListCompleted;
        
        /// <remarks/>
        public event GetProvincesListCompletedEventHandler GetProvincesListCompleted;
        
        /// <remarks/>
        public event GetCityListByProvincesIdCompletedEventHandler GetCityListByProvincesIdCompleted;
        
        /// <remarks/>
        public event GetDistrictListByCityIdCompletedEventHandler GetDistrictListByCityIdCompleted;
        
        /// <remarks/>
        public event GetUserByIdCompletedEventHandler GetUserByIdCompleted;
        
        /// <remarks/>
        public event GetStudentByIdCompletedEventHandler GetStudentByIdCompleted;
        
        /// <remarks/>
        public event LoginCompletedEventHandler LoginCompleted;
        
        /// <remarks/>
        public event GetTeacherByIdCompletedEventHandler GetTeacherByIdCompleted;
        
        /// <remarks/>
        public event GetCertificatesListByTeacherIdCompletedEventHandler GetCertificatesListByTeacherIdCompleted;
        
        /// <remarks/>
        public event GetStudentListByTeacherIdCompletedEventHandler GetStudentListByTeacherIdCompleted;
        
        /// <remarks/>
        public event GetStudentListByInstituteIdCompletedEventHandler GetStudentListByInstituteIdCompleted;
        
        /// <remarks/>
        public event GetStudentListByGroupIdCompletedEventHandler GetStudentListByGroupIdCompleted;
        
        /// <remarks/>
        public event GetStudentListByTeacherCourseIdCompletedEventHandler GetStudentListByTeacherCourseIdCompleted;
        
        /// <remarks/>
        public event RegisterCompletedEventHandler RegisterCompleted;
        
        /// <remarks/>
        public event SetTrainingStudentCompletedEventHandler SetTrainingStudentCompleted;
        
        /// <remarks/>
        public event GetTrainingGroupByInstituteIdCompletedEventHandler GetTrainingGroupByInstituteIdCompleted;
        
        /// <remarks/>
        public event GetCourseByTeacherIdCompletedEventHandler GetCourseByTeacherIdCompleted;
        
        /// <remarks/>
        public event UpdateCounselingCourseCompletedEventHandler UpdateCounselingCourseCompleted;
        
        /// <remarks/>
        public event AddTrainingGroupStudentCompletedEventHandler AddTrainingGroupStudentCompleted;
        
        /// <remarks/>
        public event UpdateTrainingGroupStudentCompletedEventHandler UpdateTrainingGroupStudentCompleted;
        
        /// <remarks/>
        public event DeleteTrainingGroupCompletedEventHandler DeleteTrainingGroupCompleted;
        
        /// <remarks/>
        public event UpdateStudentCompletedEventHandler UpdateStudentCompleted;
        
        /// <remarks/>
        public event UpdateTeacherCompletedEventHandler UpdateTeacherCompleted;
        
        /// <remarks/>
        public event GetCourseListByTeacherIdCompletedEventHandler GetCourseListByTeacherIdCompleted;
        
        /// <remarks/>
        public event EndLessonsCompletedEventHandler EndLessonsCompleted;
        
        /// <remarks/>
        public event GetGradeCourseListByTeacherIdCompletedEventHandler GetGradeCourseListByTeacherIdCompleted;
        
        /// <remarks/>
        public event GetCourseListByStudentIdCompletedEventHandler GetCourseListByStudentIdCompleted;
        
        /// <remarks/>
        public event GetCourseListCompletedEventHandler GetCourseListCompleted;
        
        /// <remarks/>
        public event GetTeacherListCompletedEventHandler GetTeacherListCompleted;
        
        /// <remarks/>
        public event GetTeacherListByCourseIdCompletedEventHandler GetTeacherListByCourseIdCompleted;
        
        /// <remarks/>
        public event GetCounselingIdListByTeacherIdCompletedEventHandler GetCounselingIdListByTeacherIdCompleted;
        
        /// <remarks/>
        public event GetCounselingIdListByInstituteIdCompletedEventHandler GetCounselingIdListByInstituteIdCompleted;
        
        /// <remarks/>
        public event GetTrainingInstituteListCompletedEventHandler GetTrainingInstituteListCompleted;
        
        /// <remarks/>
        public event GetGradeCourseListByGradeIdCompletedEventHandler GetGradeCourseListByGradeIdCompleted;
        
        /// <remarks/>
        public event GetCourseListByGradeIdCompletedEventHandler GetCourseListByGradeIdCompleted;
        
        /// <remarks/>
        public event GetCoureNatureListCompletedEventHandler GetCoureNatureListCompleted;
        
        /// <remarks/>
        public event AddCoursewareCompletedEventHandler AddCoursewareCompleted;
        
        /// <remarks/>
        public event DeleteCoursewareCompletedEventHandler DeleteCoursewareCompleted;
        
        /// <remarks/>
        public event GetGradeListCompletedEventHandler GetGradeListCompleted;
        
        /// <remarks/>
        public event GetCourseNatureListCompletedEventHandler GetCourseNatureListCompleted;
        
        /// <remarks/>
        public event GetTeachingLanguageListCompletedEventHandler GetTeachingLanguageListCompleted;
        
        /// <remarks/>
        public event AddTempTeacherCourseCompletedEventHandler AddTempTeacherCourseCompleted;
        
        /// <remarks/>
        public event AddTeacherCourseCompletedEventHandler AddTeacherCourseCompleted;
        
        /// <remarks/>
        public event UpdateCounselingTeacherByInstituteIdCompletedEventHandler UpdateCounselingTeacherByInstituteIdCompleted;
        
        /// <remarks/>
        public event UpdateCounselingTeacherByTeacherIdCompletedEventHandler UpdateCounselingTeacherByTeacherIdCompleted;
        
        /// <remarks/>
        public event UpdateTeacherCourseCompletedEventHandler UpdateTeacherCourseCompleted;
        
        /// <remarks/>
        public event UpdateCoursewareCompletedEventHandler UpdateCoursewareCompleted;
        
        /// <remarks/>
        public event UpdateLessonsCompletedEventHandler UpdateLessonsCompleted;
        
        /// <remarks/>
        public event GetTeacherCourseByIdCompletedEventHandler GetTeacherCourseByIdCompleted;
        
        /// <remarks/>
        public event GetCoursewareByWebSiteIdCompletedEventHandler GetCoursewareByWebSiteIdCompleted;
        
        /// <remarks/>
        public event DeleteTeacherCourseCompletedEventHandler DeleteTeacherCourseCompleted;
        
        /// <remarks/>
        public event TeacherGetCourseRoomIdCompletedEventHandler TeacherGetCourseRoomIdCompleted;
        
        /// <remarks/>
        public event StudentGetCourseRoomIdCompletedEventHandler StudentGetCourseRoomIdCompleted;
        
        /// <remarks/>
        public event GetCourseTimeByTeacherIdCompletedEventHandler GetCourseTimeByTeacherIdCompleted;
        
        /// <remarks/>
        public event GetCourseTimeByStudentIdCompletedEventHandler GetCourseTimeByStudentIdCompleted;
        
        /// <remarks/>
        public event GetHistoryCoursesByStudentIdCompletedEventHandler GetHistoryCoursesByStudentIdCompleted;
        
        /// <remarks/>
        public event GetHistoryCoursesByTeacherIdCompletedEventHandler GetHistoryCoursesByTeacherIdCompleted;
        
        /// <remarks/>
        public event GetCoursewareListByTeacherCourseIdCompletedEventHandler GetCoursewareListByTeacherCourseIdCompleted;
        
        /// <remarks/>
        public event GetHomeworkListByTeacherIdCompletedEventHandler GetHomeworkListByTeacherIdCompleted;
        
        /// <remarks/>
        public event GetHomeworkListByInstituteIdCompletedEventHandler GetHomeworkListByInstituteIdCompleted;
        
        /// <remarks/>
        public event GetStudentHomeworkListByHomeworkIdCompletedEventHandler GetStudentHomeworkListByHomeworkIdCompleted;
        
        /// <remarks/>
        public event GetCoursewareByIdCompletedEventHandler GetCoursewareByIdCompleted;
        
        /// <remarks/>
        public event SwitchOnRoomStateCompletedEventHandler SwitchOnRoomStateCompleted;
        
        /// <remarks/>
        public event LeaveRoomCompletedEventHandler LeaveRoomCompleted;
        
        /// <remarks/>
        public event SetOnlineResultCompletedEventHandler SetOnlineResultCompleted;
        
        /// <remarks/>
        public event GetTeacherSurplusCoinMoneyCompletedEventHandler GetTeacherSurplusCoinMoneyCompleted;
        
        /// <remarks/>
        public event GetVisitorLessonsTimeCompletedEventHandler GetVisitorLessonsTimeCompleted;
        
        /// <remarks/>
        public event UpdateAccepttypeCompletedEventHandler UpdateAccepttypeCompleted;
        
        /// <remarks/>
        public event UploadFileCompletedEventHandler UploadFileCompleted;
        
        /// <remarks/>
        public event CompleteUploadHomeworkCompletedEventHandler CompleteUploadHomeworkCompleted;
        
        /// <remarks/>
        public event CompleteCorrectHomeworkCompletedEventHandler CompleteCorrectHomeworkCompleted;
        
        /// <remarks/>
        public event FinishHomeworkCompletedEventHandler FinishHomeworkCompleted;
        
        /// <remarks/>
        public event GetUploadFileIdCompletedEventHandler GetUploadFileIdCompleted;
        
        /// <remarks/>
        public event AddVideoCompletedEventHandler AddVideoCompleted;
        
        /// <remarks/>
        public event DeleteVideoCompletedEventHandler DeleteVideoCompleted;
        
        /// <remarks/>
        public event DeleteVideoByCourseIdCompletedEventHandler DeleteVideoByCourseIdCompleted;
        
        /// <remarks/>
        public event GetVideoListByCourseIdCompletedEventHandler GetVideoListByCourseIdCompleted;
    }
}

#pragma warning restore 1591
