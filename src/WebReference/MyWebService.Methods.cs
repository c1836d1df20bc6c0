// The web methods of the SOAP proxy MyWebService (document/literal/wrapped, namespace http://tempuri.org/), in the
// form the proxy generator writes them. Parameter names are part of the wire contract: the service must use the same.
#pragma warning disable 1591

namespace LanriLor.WebReference {
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;
    
    public partial class MyWebService {
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/IsOldVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool IsOldVersion(int version) {
            // The first argument to Invoke must stay equal to the C# method name, because the
            // proxy uses it to find the SoapDocumentMethod settings above. The object array lists
            // the arguments in parameter order, here only version, and that order sets the order
            // of child elements inside the IsOldVersion request wrapper.
            object[] results = this.Invoke("IsOldVersion", new object[] {version});
            // In the wrapped style the response wrapper holds one return part, so the answer sits
            // at index 0. Since bool is a value type, this cast unboxes: it throws
            // NullReferenceException if the element came back null and InvalidCastException if it
            // is not a boxed bool.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetHelpTxt", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public HelpTxtResult GetHelpTxt(int version) {
            // The request has the same shape as IsOldVersion, one int element named version.
            // XmlSerializer builds a HelpTxtResult object from the response part instead of a
            // primitive.
            object[] results = this.Invoke("GetHelpTxt", new object[] {version});
            // This is a reference-type cast, so a null results[0] comes through as null rather
            // than throwing. Callers have to test the returned HelpTxtResult before reading its
            // members.
            return ((HelpTxtResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetTeachIdentityList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultTeachIdentityResult GetTeachIdentityList(int version) {
            // GetTeachIdentityList, GetProfessionalTitlesList, GetSchoolList, GetProvincesList,
            // GetGradeList and GetCourseList each send only version. Each returns its own
            // Mult…Result type rather than a bare array.
            object[] results = this.Invoke("GetTeachIdentityList", new object[] {version});
            return ((MultTeachIdentityResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetProfessionalTitlesList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultProfessionalTitlesResult GetProfessionalTitlesList(int version) {
            // The request is the same one-element version wrapper as the other list calls. Only
            // the method-name string and the cast target tell this one apart.
            object[] results = this.Invoke("GetProfessionalTitlesList", new object[] {version});
            return ((MultProfessionalTitlesResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetSchoolList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultSchoolResult GetSchoolList(int version) {
            // GetSchoolList takes no province, city or district key: the request carries version
            // alone, so any filtering happens on the service side or in the caller.
            object[] results = this.Invoke("GetSchoolList", new object[] {version});
            return ((MultSchoolResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetProvincesList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultProvincesResult GetProvincesList(int version) {
            // Provinces are the top of a three-step lookup: GetCityListByProvincesId takes a
            // provincesId, and GetDistrictListByCityId takes a cityId.
            object[] results = this.Invoke("GetProvincesList", new object[] {version});
            return ((MultProvincesResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCityListByProvincesId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultCityResult GetCityListByProvincesId(int version, int provincesId) {
            // The array order {version, provincesId} must match the parameter order. Swapping the
            // two ints would still compile, but Invoke maps by position, so each value would go
            // out under the other's element name. For example, GetCityListByProvincesId(3, 11)
            // sends version=3 and provincesId=11, and the swapped array would send version=11 and
            // provincesId=3.
            object[] results = this.Invoke("GetCityListByProvincesId", new object[] {version, provincesId});
            return ((MultCityResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetDistrictListByCityId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultDistrictResult GetDistrictListByCityId(int version, int cityId) {
            // The layout is the same two-int one as the city lookup, with the second element named
            // cityId. Both elements are value types, so neither can be left out: a zero is still
            // sent as 0.
            object[] results = this.Invoke("GetDistrictListByCityId", new object[] {version, cityId});
            return ((MultDistrictResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetGradeList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultGradeResult GetGradeList(int version) {
            // GetGradeList returns a MultGradeResult. Its grades supply the gradeId that
            // GetCourseListByGradeId sends.
            object[] results = this.Invoke("GetGradeList", new object[] {version});
            return ((MultGradeResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCourseListByGradeId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Course[] GetCourseListByGradeId(int gradeId) {
            // Unlike most calls here, this one sends no version element: the wrapper holds only
            // gradeId. The response is cast to a bare Course array rather than a Mult…Result type.
            object[] results = this.Invoke("GetCourseListByGradeId", new object[] {gradeId});
            // A cast of null to Course[] gives a null array rather than an empty one, so a loop
            // over the result needs a null check first.
            return ((Course[])(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCourseList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultCourseResult GetCourseList(int version) {
            // GetCourseList and GetCourseByTeacherId both return MultCourseResult. The same
            // handling code can take either result, while the requests differ in whether a
            // teacherId is sent.
            object[] results = this.Invoke("GetCourseList", new object[] {version});
            return ((MultCourseResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetTeachingLanguageList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public TeachingLanguage[] GetTeachingLanguageList() {
            // The empty object array matches the empty parameter list, so the request wrapper has
            // no children and no version is sent. The result is a bare TeachingLanguage array.
            object[] results = this.Invoke("GetTeachingLanguageList", new object[] {});
            return ((TeachingLanguage[])(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCoureNatureList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public CourseNature[] GetCoureNatureList() {
            // The string "GetCoureNatureList" must keep exactly this spelling. It is the lookup
            // key for this method, and through the attribute it is also the SOAPAction and request
            // element name. Correcting the spelling on only one side would break the match.
            object[] results = this.Invoke("GetCoureNatureList", new object[] {});
            return ((CourseNature[])(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/Login", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public LoginResult Login(int version, string code, string password) {
            // The three arguments go in the order version, code, password. The two strings travel
            // as element text inside the SOAP body, and their position in the array is what puts
            // each one under the right element name.
            object[] results = this.Invoke("Login", new object[] {version, code, password});
            return ((LoginResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/Register", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public IdResult Register(int version, RegisterInfo info) {
            // XmlSerializer writes RegisterInfo as a nested element named info, built from that
            // type's serializable members. Adding or renaming members there changes the request
            // XML the service must accept.
            object[] results = this.Invoke("Register", new object[] {version, info});
            // IdResult is the return type shared by Register, AddTempTeacherCourse,
            // SwitchOnRoomState and AddTrainingGroupStudent in this class.
            return ((IdResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetUserById", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public UserResult GetUserById(int version, int userId) {
            // GetUserById returns UserResult, while the similar-looking GetStudentById returns
            // UserInfoResult. The two results are different types and cannot be used in place of
            // each other.
            object[] results = this.Invoke("GetUserById", new object[] {version, userId});
            return ((UserResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetStudentById", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public UserInfoResult GetStudentById(int version, int studentId) {
            // The array is {version, studentId}: the key element is named studentId here, not
            // userId as in GetUserById.
            object[] results = this.Invoke("GetStudentById", new object[] {version, studentId});
            return ((UserInfoResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/UpdateStudent", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result UpdateStudent(int version, LanriLor.Entity.UserInfo info, string uploadImagePath) {
            // info is typed LanriLor.Entity.UserInfo, written out by namespace, so it comes from
            // that namespace and not from the types beside this proxy. Its serialized shape must
            // still fit what the service expects under info. uploadImagePath is a third, separate
            // string element.
            object[] results = this.Invoke("UpdateStudent", new object[] {version, info, uploadImagePath});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetTeacherById", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public TeacherResult GetTeacherById(int version, int teacherId) {
            // GetTeacherById returns a TeacherResult, while UpdateTeacher takes a TeacherInfo.
            // Reading and writing a teacher use different types.
            object[] results = this.Invoke("GetTeacherById", new object[] {version, teacherId});
            return ((TeacherResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/UpdateTeacher", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result UpdateTeacher(int version, TeacherInfo info) {
            // Only version and the TeacherInfo object are sent. No separate teacherId element
            // exists, so the object itself has to carry whatever identifies the teacher.
            object[] results = this.Invoke("UpdateTeacher", new object[] {version, info});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCertificatesListByTeacherId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultTeacherCertificatesResult GetCertificatesListByTeacherId(int version, int teacherId) {
            // The request carries two ints, version then teacherId. The response is cast to
            // MultTeacherCertificatesResult.
            object[] results = this.Invoke("GetCertificatesListByTeacherId", new object[] {version, teacherId});
            return ((MultTeacherCertificatesResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetGradeCourseListByTeacherId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultTeacherGradeCourseResult GetGradeCourseListByTeacherId(int version, int teacherId) {
            // The request has the same {version, teacherId} shape as the certificates call. Only
            // the name string and the result type MultTeacherGradeCourseResult differ.
            object[] results = this.Invoke("GetGradeCourseListByTeacherId", new object[] {version, teacherId});
            return ((MultTeacherGradeCourseResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCourseByTeacherId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultCourseResult GetCourseByTeacherId(int version, int teacherId) {
            // Watch the similar names: GetCourseByTeacherId returns MultCourseResult, while
            // GetCourseListByTeacherId returns MultStartCourseLessonsResult. Swapping the name
            // string would make the cast fail.
            object[] results = this.Invoke("GetCourseByTeacherId", new object[] {version, teacherId});
            return ((MultCourseResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/UpdateCounselingCourse", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result UpdateCounselingCourse(int version, int teacherId, int[] courseIdList) {
            // courseIdList goes as one int-array element, so the whole list travels in a single
            // request. The array is passed by reference to Invoke, so changing it from another
            // thread while the call runs would change what gets serialized.
            object[] results = this.Invoke("UpdateCounselingCourse", new object[] {version, teacherId, courseIdList});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetStudentListByTeacherCourseId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultUserResult GetStudentListByTeacherCourseId(int version, int teacherCourseId) {
            // The key is teacherCourseId, a different element from teacherId. Passing a teacher's
            // id here would still compile, because both are ints.
            object[] results = this.Invoke("GetStudentListByTeacherCourseId", new object[] {version, teacherCourseId});
            return ((MultUserResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetTeacherListByCourseId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultUserResult GetTeacherListByCourseId(int version, int instituteId, int courseId) {
            // There are three ints in the order version, instituteId, courseId. Like
            // GetStudentListByTeacherCourseId and the institute and group student lists, this call
            // returns MultUserResult.
            object[] results = this.Invoke("GetTeacherListByCourseId", new object[] {version, instituteId, courseId});
            return ((MultUserResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCourseListByTeacherId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultStartCourseLessonsResult GetCourseListByTeacherId(int version, int teacherId) {
            // Teacher and student variants share MultStartCourseLessonsResult. Only the second
            // element's name, teacherId or studentId, tells the service which side is asking.
            object[] results = this.Invoke("GetCourseListByTeacherId", new object[] {version, teacherId});
            return ((MultStartCourseLessonsResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCourseListByStudentId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultStartCourseLessonsResult GetCourseListByStudentId(int version, int studentId) {
            // This is the student side of GetCourseListByTeacherId: the same two-int request
            // shape, the same result type, and a different name string and key element.
            object[] results = this.Invoke("GetCourseListByStudentId", new object[] {version, studentId});
            return ((MultStartCourseLessonsResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCourseTimeByTeacherId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultTeacherCourseAndTimeResult GetCourseTimeByTeacherId(int version, int teacherId) {
            // The course-time calls split by role into MultTeacherCourseAndTimeResult and
            // MultStudentCourseAndTimeResult. A result from one cannot be cast to the other.
            object[] results = this.Invoke("GetCourseTimeByTeacherId", new object[] {version, teacherId});
            return ((MultTeacherCourseAndTimeResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCourseTimeByStudentId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultStudentCourseAndTimeResult GetCourseTimeByStudentId(int version, int studentId) {
            // The array is {version, studentId}. The cast target MultStudentCourseAndTimeResult
            // must match the type that XmlSerializer produced for this response part.
            object[] results = this.Invoke("GetCourseTimeByStudentId", new object[] {version, studentId});
            return ((MultStudentCourseAndTimeResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetHistoryCoursesByTeacherId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultTeacherHistoryCourseResult GetHistoryCoursesByTeacherId(int version, int teacherId) {
            // The history-course calls follow the same split as the course-time calls: teacherId
            // here, studentId in GetHistoryCoursesByStudentId, each with its own result type.
            object[] results = this.Invoke("GetHistoryCoursesByTeacherId", new object[] {version, teacherId});
            return ((MultTeacherHistoryCourseResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetHistoryCoursesByStudentId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultStudentHistoryCourseResult GetHistoryCoursesByStudentId(int version, int studentId) {
            // The cast throws InvalidCastException if the deserialized object is not a
            // MultStudentHistoryCourseResult. A null element passes through as null.
            object[] results = this.Invoke("GetHistoryCoursesByStudentId", new object[] {version, studentId});
            return ((MultStudentHistoryCourseResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/AddTempTeacherCourse", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public IdResult AddTempTeacherCourse(int version, int teacherId) {
            // Only version and teacherId are sent. The IdResult returned is the only way the
            // caller learns the id of what the service creates.
            object[] results = this.Invoke("AddTempTeacherCourse", new object[] {version, teacherId});
            return ((IdResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/AddTeacherCourse", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result AddTeacherCourse(int version, TeacherCourse teacherCourse, StudentRegisterInfo[] studentList, Courseware[] coursewareList) {
            // Four arguments go out in one request: version, the TeacherCourse object, and two
            // arrays, StudentRegisterInfo and Courseware. All of them are serialized together, so
            // the size of the message grows with both lists.
            object[] results = this.Invoke("AddTeacherCourse", new object[] {version, teacherCourse, studentList, coursewareList});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetTeacherCourseById", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public TeacherCourseResult GetTeacherCourseById(int version, int teacherCourseId) {
            // GetTeacherCourseById reads one course by teacherCourseId. UpdateTeacherCourse sends
            // the whole TeacherCourse object back without a separate id element.
            object[] results = this.Invoke("GetTeacherCourseById", new object[] {version, teacherCourseId});
            return ((TeacherCourseResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/UpdateTeacherCourse", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result UpdateTeacherCourse(int version, TeacherCourse teacherCourse) {
            // As with UpdateTeacher, any identifying value must be inside the TeacherCourse
            // object, because the wrapper has only version and teacherCourse.
            object[] results = this.Invoke("UpdateTeacherCourse", new object[] {version, teacherCourse});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/DeleteTeacherCourse", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result DeleteTeacherCourse(int version, int teacherCourseId) {
            // DeleteTeacherCourse and GetTeacherCourseById have the same {version,
            // teacherCourseId} request shape. Only the name string separates a read from a delete,
            // so copying this method must update that string too.
            object[] results = this.Invoke("DeleteTeacherCourse", new object[] {version, teacherCourseId});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/UpdateLessons", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result UpdateLessons(int version, int teacherId, RegisterInfo[] removeStudentList, TeacherCourseInfo[] teacherCourseList, LessonsInfo[] lessonsList) {
            // There are five arguments, mapped by position: version, teacherId, then three arrays.
            // removeStudentList is typed RegisterInfo[], not StudentRegisterInfo[] as in
            // AddTeacherCourse, and keeping that type is needed for the serialized element to
            // match.
            object[] results = this.Invoke("UpdateLessons", new object[] {version, teacherId, removeStudentList, teacherCourseList, lessonsList});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/UpdateAccepttype", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result UpdateAccepttype(int version, int studentId, int teacherCourseId, Accepttype accepttype) {
            // The order is version, studentId, teacherCourseId, accepttype. The two ids are both
            // ints, so swapping them compiles but sends each value under the wrong element.
            object[] results = this.Invoke("UpdateAccepttype", new object[] {version, studentId, teacherCourseId, accepttype});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/TeacherGetCourseRoomId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public TeacherCourseRoomResult TeacherGetCourseRoomId(int version, UserOnRoomInfo info) {
            // The teacher side sends a UserOnRoomInfo object, while StudentGetCourseRoomId sends
            // plain ints. Teacher and student room lookups are not shaped alike.
            object[] results = this.Invoke("TeacherGetCourseRoomId", new object[] {version, info});
            return ((TeacherCourseRoomResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/StudentGetCourseRoomId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public StudentCourseRoomResult StudentGetCourseRoomId(int version, int studentId, int lessonsId) {
            // The student side sends studentId and lessonsId. Its result type
            // StudentCourseRoomResult is distinct from the teacher's TeacherCourseRoomResult.
            object[] results = this.Invoke("StudentGetCourseRoomId", new object[] {version, studentId, lessonsId});
            return ((StudentCourseRoomResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/SwitchOnRoomState", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public IdResult SwitchOnRoomState(int version, OnRoomStateInfo info) {
            // This call sends an OnRoomStateInfo object and returns an IdResult. The userOnRoomId
            // values that LeaveRoom, EndLessons and GetVisitorLessonsTime take are ints of that
            // same name.
            object[] results = this.Invoke("SwitchOnRoomState", new object[] {version, info});
            return ((IdResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/LeaveRoom", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result LeaveRoom(int version, int userOnRoomId) {
            // LeaveRoom and EndLessons have identical request shapes (version, userOnRoomId) and
            // the same Result type. Only this name string decides which operation the service
            // runs.
            object[] results = this.Invoke("LeaveRoom", new object[] {version, userOnRoomId});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/EndLessons", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result EndLessons(int version, int userOnRoomId) {
            // The name string "EndLessons" must not be copied from LeaveRoom or the other way
            // round, since the signatures give no compile-time protection against that.
            object[] results = this.Invoke("EndLessons", new object[] {version, userOnRoomId});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetVisitorLessonsTime", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public double GetVisitorLessonsTime(int userOnRoomId) {
            // This call sends no version, only userOnRoomId. The double is unboxed, so a null
            // element throws NullReferenceException instead of giving 0.
            object[] results = this.Invoke("GetVisitorLessonsTime", new object[] {userOnRoomId});
            return ((double)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetUploadFileId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public UploadTimeFileResult GetUploadFileId(int version) {
            // The call sends only version. The answer is cast to UploadTimeFileResult, a type no
            // other method here returns.
            object[] results = this.Invoke("GetUploadFileId", new object[] {version});
            return ((UploadTimeFileResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/UploadFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result UploadFile(int version, string folder, string fileName, byte[] data) {
            // XmlSerializer writes a byte array as base64 text, so every 3 bytes of data take 4
            // characters; a 3,000-byte file, for example, becomes 4,000 characters in the body.
            // The whole array is in memory and goes out in one request.
            object[] results = this.Invoke("UploadFile", new object[] {version, folder, fileName, data});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/AddCourseware", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result AddCourseware(int version, int teacherCourseId, Courseware courseware) {
            // AddCourseware sends one Courseware object keyed by teacherCourseId. UpdateCourseware
            // sends a whole array under the same key.
            object[] results = this.Invoke("AddCourseware", new object[] {version, teacherCourseId, courseware});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/UpdateCourseware", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result UpdateCourseware(int version, int teacherCourseId, Courseware[] coursewareList) {
            // coursewareList goes as one array element, so all entries are serialized together. A
            // large list makes one large request.
            object[] results = this.Invoke("UpdateCourseware", new object[] {version, teacherCourseId, coursewareList});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/DeleteCourseware", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result DeleteCourseware(int version, int coursewareId) {
            // DeleteCourseware is keyed by coursewareId, not teacherCourseId. It removes by the
            // courseware's own id.
            object[] results = this.Invoke("DeleteCourseware", new object[] {version, coursewareId});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCoursewareListByTeacherCourseId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultCoursewareResult GetCoursewareListByTeacherCourseId(int version, int teacherCourseId) {
            // This call and GetVideoListByCourseId both send {version, teacherCourseId}. Only the
            // name string and the result type differ.
            object[] results = this.Invoke("GetCoursewareListByTeacherCourseId", new object[] {version, teacherCourseId});
            return ((MultCoursewareResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCoursewareByWebSiteId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultCoursewareResult GetCoursewareByWebSiteId(int version, int userId, int webSiteId) {
            // There are three ints: version, userId, webSiteId. All are value types, so each is
            // always present in the request, even when it is 0.
            object[] results = this.Invoke("GetCoursewareByWebSiteId", new object[] {version, userId, webSiteId});
            return ((MultCoursewareResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetCoursewareById", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public CoursewareResult GetCoursewareById(int version, int coursewareId) {
            // This is the single-item form: it takes coursewareId and returns CoursewareResult
            // rather than MultCoursewareResult.
            object[] results = this.Invoke("GetCoursewareById", new object[] {version, coursewareId});
            return ((CoursewareResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetVideoListByCourseId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultCourseVideoResult GetVideoListByCourseId(int version, int teacherCourseId) {
            // The C# method name says CourseId, but the parameter, and so the wire element, is
            // teacherCourseId. The service receives teacherCourseId, not courseId.
            object[] results = this.Invoke("GetVideoListByCourseId", new object[] {version, teacherCourseId});
            return ((MultCourseVideoResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetTrainingGroupByInstituteId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultTrainingGroupResult GetTrainingGroupByInstituteId(int version, int instituteId) {
            // Institute-keyed reads send {version, instituteId}. This one returns
            // MultTrainingGroupResult, and GetStudentListByInstituteId returns MultUserResult.
            object[] results = this.Invoke("GetTrainingGroupByInstituteId", new object[] {version, instituteId});
            return ((MultTrainingGroupResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetStudentListByInstituteId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultUserResult GetStudentListByInstituteId(int version, int instituteId) {
            // The request shape matches GetTrainingGroupByInstituteId. The cast to MultUserResult
            // is what differs, and it throws InvalidCastException if the name strings are mixed
            // up.
            object[] results = this.Invoke("GetStudentListByInstituteId", new object[] {version, instituteId});
            return ((MultUserResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/SetTrainingStudent", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result SetTrainingStudent(int version, int instituteId, StudentRegisterInfo[] studentList) {
            // The whole studentList array is sent in one request, keyed by instituteId, and the
            // call returns a Result.
            object[] results = this.Invoke("SetTrainingStudent", new object[] {version, instituteId, studentList});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetStudentListByGroupId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultUserResult GetStudentListByGroupId(int version, int groupId) {
            // groupId here is an int element. Its values come from the ids of the training groups
            // that GetTrainingGroupByInstituteId returns, or from AddTrainingGroupStudent's
            // IdResult.
            object[] results = this.Invoke("GetStudentListByGroupId", new object[] {version, groupId});
            return ((MultUserResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/AddTrainingGroupStudent", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public IdResult AddTrainingGroupStudent(int version, int instituteId, string name, int[] studentIdList) {
            // Creating a group is keyed by instituteId and returns IdResult. Updating one is keyed
            // by trainingGroupId and returns only Result. name and the int array keep the same
            // positions in both.
            object[] results = this.Invoke("AddTrainingGroupStudent", new object[] {version, instituteId, name, studentIdList});
            return ((IdResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/UpdateTrainingGroupStudent", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result UpdateTrainingGroupStudent(int version, int trainingGroupId, string name, int[] studentIdList) {
            // The argument order is version, trainingGroupId, name, studentIdList. The array goes
            // out whole, in the order the caller built it.
            object[] results = this.Invoke("UpdateTrainingGroupStudent", new object[] {version, trainingGroupId, name, studentIdList});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/DeleteTrainingGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result DeleteTrainingGroup(int version, int trainingGroupId) {
            // The request is {version, trainingGroupId}, the same key that
            // UpdateTrainingGroupStudent uses.
            object[] results = this.Invoke("DeleteTrainingGroup", new object[] {version, trainingGroupId});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetHomeworkListByTeacherId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultHomeworkResult GetHomeworkListByTeacherId(int version, int teacherId) {
            // The teacher and institute homework lists share MultHomeworkResult and differ only in
            // the key element, teacherId or instituteId.
            object[] results = this.Invoke("GetHomeworkListByTeacherId", new object[] {version, teacherId});
            return ((MultHomeworkResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetHomeworkListByInstituteId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultHomeworkResult GetHomeworkListByInstituteId(int version, int instituteId) {
            // The request is {version, instituteId} and the result type is the same as for
            // GetHomeworkListByTeacherId.
            object[] results = this.Invoke("GetHomeworkListByInstituteId", new object[] {version, instituteId});
            return ((MultHomeworkResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/GetStudentHomeworkListByHomeworkId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public MultStudentHomeworkResult GetStudentHomeworkListByHomeworkId(int version, int homeworkId) {
            // homeworkId selects one homework, and the response is cast to
            // MultStudentHomeworkResult.
            object[] results = this.Invoke("GetStudentHomeworkListByHomeworkId", new object[] {version, homeworkId});
            return ((MultStudentHomeworkResult)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/CompleteUploadHomework", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result CompleteUploadHomework(int version, int groupId, int teacherId, int courseId, HomeworkType homeworkType, string folder, string homeworkName) {
            // At seven arguments this is the longest array in the class. The order must be
            // version, groupId, teacherId, courseId, homeworkType, folder, homeworkName, and the
            // three leading ints can be swapped without any compile error.
            object[] results = this.Invoke("CompleteUploadHomework", new object[] {version, groupId, teacherId, courseId, homeworkType, folder, homeworkName});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://tempuri.org/CompleteCorrectHomework", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Result CompleteCorrectHomework(int version, int homeworkId, HomeworkType homeworkType, string folder) {
            // The four arguments are version, homeworkId, homeworkType and folder. Unlike
            // CompleteUploadHomework, this call is keyed by homeworkId and sends no name.
            object[] results = this.Invoke("CompleteCorrectHomework", new object[] {version, homeworkId, homeworkType, folder});
            return ((Result)(results[0]));
        }
        
        /// <summary>
        /// The method returns true only for an absolute URL whose host is localhost, compared
        /// ordinal and case-insensitively, and whose port is 1024 or higher. Every other input
        /// returns false or throws.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            // A null or empty url returns false before any Uri is built. Passing either to the Uri
            // constructor would throw instead of returning false.
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // A string that passes the check above can still throw UriFormatException here.
            // Relative paths such as "service.asmx" and whitespace-only strings both do.
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    // The handler types of the XxxCompleted events that MyWebService.cs declares (nothing subscribes to them).
    public delegate void IsOldVersionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Handlers of this shape receive AsyncCompletedEventArgs, which offers Error, Cancelled and
    /// UserState but no result property. A GetHelpTxtCompletedEventHandler therefore cannot read
    /// the HelpTxtResult from its args.
    /// </summary>
    public delegate void GetHelpTxtCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetTeachIdentityListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetProfessionalTitlesListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetSchoolListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetProvincesListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCityListByProvincesIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetDistrictListByCityIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetUserByIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetStudentByIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// A failed call shows up as a non-null e.Error, and a cancelled one as e.Cancelled set to
    /// true. These two are what a Login handler can check.
    /// </summary>
    public delegate void LoginCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetTeacherByIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCertificatesListByTeacherIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetStudentListByTeacherIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetStudentListByInstituteIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetStudentListByGroupIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetStudentListByTeacherCourseIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void RegisterCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetTrainingStudentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetTrainingGroupByInstituteIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCourseByTeacherIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateCounselingCourseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void AddTrainingGroupStudentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateTrainingGroupStudentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void DeleteTrainingGroupCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateStudentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateTeacherCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCourseListByTeacherIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void EndLessonsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetGradeCourseListByTeacherIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCourseListByStudentIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCourseListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetTeacherListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetTeacherListByCourseIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCounselingIdListByTeacherIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCounselingIdListByInstituteIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetTrainingInstituteListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetGradeCourseListByGradeIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCourseListByGradeIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// This name follows the web method's spelling, GetCoureNatureList.
    /// GetCourseNatureListCompletedEventHandler further down is a separate delegate type, and the
    /// two can exist side by side because their names differ.
    /// </summary>
    public delegate void GetCoureNatureListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void AddCoursewareCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void DeleteCoursewareCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetGradeListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCourseNatureListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetTeachingLanguageListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void AddTempTeacherCourseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void AddTeacherCourseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateCounselingTeacherByInstituteIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateCounselingTeacherByTeacherIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateTeacherCourseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateCoursewareCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateLessonsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetTeacherCourseByIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCoursewareByWebSiteIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void DeleteTeacherCourseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void TeacherGetCourseRoomIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void StudentGetCourseRoomIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCourseTimeByTeacherIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCourseTimeByStudentIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetHistoryCoursesByStudentIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetHistoryCoursesByTeacherIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCoursewareListByTeacherCourseIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetHomeworkListByTeacherIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetHomeworkListByInstituteIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetStudentHomeworkListByHomeworkIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCoursewareByIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SwitchOnRoomStateCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void LeaveRoomCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetOnlineResultCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetTeacherSurplusCoinMoneyCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// The synchronous GetVisitorLessonsTime returns a double, but this handler type has no typed
    /// place for it. Args of this type carry no lessons time.
    /// </summary>
    public delegate void GetVisitorLessonsTimeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateAccepttypeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// UploadFile's handler gets the same plain args as every other handler here, so it cannot tell
    /// which file was sent unless the caller puts that into UserState.
    /// </summary>
    public delegate void UploadFileCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void CompleteUploadHomeworkCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void CompleteCorrectHomeworkCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void FinishHomeworkCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// GetUploadFileId returns UploadTimeFileResult, but this handler's args hold only Error,
    /// Cancelled and UserState, so the id is not reachable through them.
    /// </summary>
    public delegate void GetUploadFileIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void AddVideoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void DeleteVideoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void DeleteVideoByCourseIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Like the other delegates in this list, it takes (object, AsyncCompletedEventArgs). In C#,
    /// delegate types with the same signature are still not convertible to each other, so a
    /// variable of one handler type cannot be assigned to another; a method group or lambda can be
    /// assigned to any of them.
    /// </summary>
    public delegate void GetVideoListByCourseIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
