/*
 * Connects Windows Forms screens to the MyWebService proxy and to an HTTP image upload handler.
 * They use it to fill combo boxes, register, check the client version and move images. Most lookup
 * methods create a fresh proxy and request a list with a leading argument of 0. They copy each
 * record's id and name into ComboBoxItem values or a Dictionary, and on error they show a
 * MessageBox and return false. Overloads that take a caller's proxy let exceptions reach the
 * caller. Downloads prefix PubUtility.website to the url and buffer the reply in memory; uploads
 * post a file and read the JSON reply with Newtonsoft.Json.
 */
using LanriLor.Model;
using LanriLor.WebReference;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace LanriLor.Utility
{
    /// <summary>
    /// Every member is static and no mutable state is kept between calls, so methods can be called
    /// in any order; the only shared values are the constant Error and what PubUtility supplies.
    /// </summary>
    public static class WebUtility
    {
        /// <summary>
        /// Only Register puts this prefix in front of an exception message; the other methods show
        /// either the bare exception message or their own literal text.
        /// </summary>
        private const string Error = "网络连接错误，";
        #region 检查是否成功，是否为旧版
        /// <summary>
        /// 检查是否成功，是否为旧版,若提示均提示。
        /// </summary>
        /// <param name="isSuccess"></param>
        /// <param name="isCurrentVersion"></param>
        /// <returns></returns>
        public static bool Check(bool isSuccess, bool isCurrentVersion, string errorPrompt)
        {
            // The version test runs before the success test, so an outdated client sees only
            // PubUtility.OldVersionPrompt even when the call also failed. The method returns true
            // only when both flags are true, e.g. isSuccess=false with isCurrentVersion=true shows
            // errorPrompt and returns false.
            if (!isCurrentVersion)
            {
                MessageBox.Show(PubUtility.OldVersionPrompt);
                return false;
            }
            if (!isSuccess)
            {
                MessageBox.Show(errorPrompt);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 检查是否成功，是否为旧版,若提示均提示。
        /// </summary>
        /// <param name="webRequest"></param>
        /// <returns></returns>
        public static bool Check(LanriLor.Model.WebRequest webRequest, bool isSuccess, bool isCurrentVersion, string errorPrompt)
        {
            // Same order of tests as the overload above, but the prompt is stored in
            // webRequest.ErrorPrompt instead of being shown, which leaves presentation to the
            // caller. webRequest must be non-null whenever either flag is false.
            if (!isCurrentVersion)
            {
                webRequest.ErrorPrompt = PubUtility.OldVersionPrompt;
                return false;
            }
            if (!isSuccess)
            {
                webRequest.ErrorPrompt = errorPrompt;
                return false;
            }
            return true;
        }
        #endregion
        #region 检查是否为旧版
        /// <summary>
        /// 检查是否为旧版
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool IsOldVersion(int version)
        {
            try
            {
                // A new proxy is built for this single call; nothing is cached between version
                // checks.
                LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
                bool isOldVersion = webService.IsOldVersion(version);
                if (isOldVersion)
                    MessageBox.Show("您使用的是旧版程序，请与示例软件公司联系获取新版程序！");
                return isOldVersion;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                // Any exception makes the method report the client as old, so a failed check is
                // treated the same as an outdated version by callers that test the result.
                return true;
            }
        }

        #endregion

        #region 得到年级列表

        /// <summary>
        /// 得到年级列表
        /// </summary>
        /// <param name="gradeList"></param>
        /// <returns></returns>
        public static bool GetGradeList(out Dictionary<int, string> gradeList)
        {
            // The dictionary is created before the try, so the caller always receives a non-null
            // object. It may hold only the grades added before a failure.
            gradeList = new Dictionary<int, string>();
            try
            {
                LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
                LanriLor.WebReference.MultGradeResult result = webService.GetGradeList(0);
                foreach (LanriLor.WebReference.Grade grade in result.GradeList)
                {
                    // Dictionary.Add throws on a repeated GradeId. That exception is caught below,
                    // so a duplicate from the service makes the whole call return false, with the
                    // earlier entries kept.
                    gradeList.Add(grade.GradeId, grade.Name);
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        #endregion

        #region 得到列表年级，去掉年级为0的

        /// <summary>
        /// 得到列表年级，去掉年级为0的
        /// </summary>
        /// <param name="myWeb"></param>
        /// <returns></returns>
        public static List<ComboBoxItem> GetGradeList(MyWebService myWeb)
        {
            List<ComboBoxItem> gradeList = new List<ComboBoxItem>();
            // There is no try block here, so a service or network exception, or a null GradeList,
            // propagates straight to the caller.
            LanriLor.WebReference.MultGradeResult result = myWeb.GetGradeList(0);
            foreach (LanriLor.WebReference.Grade grade in result.GradeList)
            {
                // Only grades whose Level differs from 1 become items, e.g. a grade with Level 1
                // is skipped and one with Level 2 is kept.
                if (grade.Level != 1)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Value = grade.GradeId;
                    comboBoxItem.Text = grade.Name;
                    gradeList.Add(comboBoxItem);
                }
            }
            return gradeList;
        }

        #endregion

        #region 根据年级Id得到科目列表

        /// <summary>
        /// 根据年级Id得到科目列表
        /// </summary>
        /// <param name="myWeb"></param>
        /// <param name="gradeId"></param>
        /// <returns></returns>
        public static List<ComboBoxItem> GetCourseListByGradeId(MyWebService myWeb, int gradeId)
        {
            List<ComboBoxItem> courseList = new List<ComboBoxItem>();
            // The caller's proxy is reused and nothing is caught, so a null array or a failed
            // request throws to the caller; item order follows the array the service returns.
            LanriLor.WebReference.Course[] list = myWeb.GetCourseListByGradeId(gradeId);
            foreach (LanriLor.WebReference.Course subject in list)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Value = subject.CourseId;
                comboBoxItem.Text = subject.Name;
                courseList.Add(comboBoxItem);
            }
            return courseList;

        }

        /// <summary>
        /// 根据年级Id得到科目列表
        /// </summary>
        /// <param name="gradeId"></param>
        /// <param name="courseList"></param>
        /// <returns></returns>
        public static bool GetCourseListByGradeId(int gradeId, out List<ComboBoxItem> courseList)
        {
            // Unlike the overload above, this one builds its own proxy and turns any exception
            // into a MessageBox plus false, leaving courseList empty or partly filled.
            courseList = new List<ComboBoxItem>();
            try
            {
                LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
                LanriLor.WebReference.Course[] list = webService.GetCourseListByGradeId(gradeId);
                foreach (LanriLor.WebReference.Course subject in list)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Value = subject.CourseId;
                    comboBoxItem.Text = subject.Name;
                    courseList.Add(comboBoxItem);
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        #endregion

        #region 根据省份Id得到城市列表

        /// <summary>
        /// 根据省份Id得到城市列表
        /// </summary>
        /// <param name="provincesId"></param>
        /// <param name="cityList"></param>
        /// <returns></returns>
        public static bool GetCityList(int provincesId, out List<ComboBoxItem> cityList)
        {
            cityList = new List<ComboBoxItem>();
            // The proxy is constructed outside the try block, so an exception from the constructor
            // is not caught here and reaches the caller.
            LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
            try
            {
                // The leading 0 comes first and the province id second; each returned city becomes
                // an item with CityId as Value and Name as Text.
                LanriLor.WebReference.MultCityResult result = webService.GetCityListByProvincesId(0, provincesId);
                foreach (LanriLor.WebReference.City city in result.CityList)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Value = city.CityId;
                    comboBoxItem.Text = city.Name;
                    cityList.Add(comboBoxItem);
                }
                return true;
            }
            catch (Exception e)
            {
                // The shown text is the fixed literal joined directly to the exception message,
                // with no separator added.
                MessageBox.Show("网络连接失败！" + e.Message);
                return false;
            }
        }
        #endregion

        #region 得到科目列表
        /// <summary>
        /// 得到科目列表
        /// </summary>
        /// <param name="courseList"></param>
        /// <returns></returns>
        public static bool GetCourseList(out Dictionary<int, string> courseList)
        {
            // Keyed by CourseId, so two courses with the same id make Add throw; the catch then
            // returns false.
            courseList = new Dictionary<int, string>();
            try
            {
                LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
                LanriLor.WebReference.MultCourseResult result = webService.GetCourseList(0);
                foreach (LanriLor.WebReference.Course course in result.CourseList)
                {
                    courseList.Add(course.CourseId, course.Name);
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }
        #endregion

        #region 根据城市Id得到地区列表
        /// <summary>
        /// 根据城市Id得到地区列表
        /// </summary>
        /// <param name="cityId"></param>
        /// <param name="districtList"></param>
        /// <returns></returns>
        public static bool GetDistrictList(int cityId, out List<ComboBoxItem> districtList)
        {
            districtList = new List<ComboBoxItem>();
            // As in GetCityList, only the service call and the loop are inside the try;
            // construction failures propagate.
            LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
            try
            {
                // The leading 0 comes first and the city id second; an empty DistrictList gives an
                // empty list and a true result.
                LanriLor.WebReference.MultDistrictResult result = webService.GetDistrictListByCityId(0, cityId);
                foreach (LanriLor.WebReference.District district in result.DistrictList)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Value = district.DistrictId;
                    comboBoxItem.Text = district.Name;
                    districtList.Add(comboBoxItem);
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("网络连接失败！" + e.Message);
                return false;
            }
        }

        #endregion

        #region 得到教学身份列表
        /// <summary>
        /// 得到教学身份列表
        /// </summary>
        /// <param name="teachIdentityList"></param>
        /// <returns></returns>
        public static bool GetTeachIdentityList(out List<ComboBoxItem> teachIdentityList)
        {
            teachIdentityList = new List<ComboBoxItem>();
            LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
            try
            {
                // Each TeachIdentity contributes its Id as Value and Name as Text, in the order
                // the service returns them.
                LanriLor.WebReference.MultTeachIdentityResult result = webService.GetTeachIdentityList(0);
                foreach (LanriLor.WebReference.TeachIdentity teachIdentity in result.TeachIdentityList)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Value = teachIdentity.Id;
                    comboBoxItem.Text = teachIdentity.Name;
                    teachIdentityList.Add(comboBoxItem);
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("网络连接失败！" + e.Message);
                return false;
            }
        }

        #endregion

        #region 得到专业职称列表
        /// <summary>
        /// 得到专业职称列表
        /// </summary>
        /// <param name="professionalTitlesList"></param>
        /// <returns></returns>
        public static bool GetProfessionalTitlesList(out List<ComboBoxItem> professionalTitlesList)
        {
            professionalTitlesList = new List<ComboBoxItem>();
            LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
            try
            {
                // ProfessionalTitlesId becomes the item value, so callers read the selected value
                // back as that id.
                LanriLor.WebReference.MultProfessionalTitlesResult result = webService.GetProfessionalTitlesList(0);
                foreach (LanriLor.WebReference.ProfessionalTitles professionalTitles in result.ProfessionalTitlesList)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Value = professionalTitles.ProfessionalTitlesId;
                    comboBoxItem.Text = professionalTitles.Name;
                    professionalTitlesList.Add(comboBoxItem);
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("网络连接失败！" + e.Message);
                return false;
            }
        }

        #endregion

        #region 得到省份列表
        /// <summary>
        /// 得到省份列表
        /// </summary>
        /// <param name="provincesList"></param>
        /// <returns></returns>
        public static bool GetProvincesList(out List<ComboBoxItem> provincesList)
        {
            provincesList = new List<ComboBoxItem>();
            LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
            try
            {
                // Provinces use ProvincesId as Value; this list usually feeds GetCityList, whose
                // provincesId parameter takes such a value.
                LanriLor.WebReference.MultProvincesResult result = webService.GetProvincesList(0);
                foreach (LanriLor.WebReference.Provinces provinces in result.ProvincesList)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Value = provinces.ProvincesId;
                    comboBoxItem.Text = provinces.Name;
                    provincesList.Add(comboBoxItem);
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("网络连接失败！" + e.Message);
                return false;
            }
        }
        #endregion

        #region 注册

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="registerInfo"></param>
        /// <returns></returns>
        public static bool Register(int version, LanriLor.WebReference.RegisterInfo registerInfo)
        {
            try
            {
                LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
                // The version argument is passed through to the service unchanged; of the IdResult
                // only IsSuccess and ErrorPrompt are read.
                LanriLor.WebReference.IdResult result = webService.Register(version, registerInfo);
                if (!result.IsSuccess)
                {
                    // A failure reported by the service shows the server's own ErrorPrompt, while
                    // a thrown exception shows the Error prefix followed by the exception message.
                    MessageBox.Show(result.ErrorPrompt);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(Error + e.Message);
                return false;
            }
        }
        #endregion

        #region 得到所有学校
        /// <summary>
        /// 得到所有学校
        /// </summary>
        /// <param name="schoolList"></param>
        /// <returns></returns>
        public static bool GetSchoolList(out List<ComboBoxItem> schoolList)
        {
            schoolList = new List<ComboBoxItem>();
            LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
            try
            {
                // The same pattern as the other lookups, with SchoolId as Value; on failure
                // schoolList is empty or partial.
                LanriLor.WebReference.MultSchoolResult result = webService.GetSchoolList(0);
                foreach (LanriLor.WebReference.School school in result.SchoolList)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Value = school.SchoolId;
                    comboBoxItem.Text = school.Name;
                    schoolList.Add(comboBoxItem);
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("网络连接失败！" + e.Message);
                return false;
            }
        }

        #endregion
        #region 得到Web上的图片
        /// <summary>
        /// 得到Web上的图片
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static Image GetImageFromWeb(string url)
        {
            // The url is appended to PubUtility.website exactly as given, with no separator
            // inserted. No exceptions are caught here, unlike GetImageFromNet.
            System.Net.WebRequest webRequest = System.Net.WebRequest.Create(PubUtility.website+url);
            using (WebResponse webResponse = webRequest.GetResponse())
            {
                // Image.FromStream needs its stream to stay readable for the image's lifetime, but
                // disposing the response closes the response stream. Copying into a MemoryStream
                // first keeps the image usable after the using block ends.
                return Image.FromStream(ReadToMemory(webResponse.GetResponseStream()));
            }

        }

        /// <summary>
        /// 得到Web上的图片
        /// </summary>
        /// <param name="url"></param>
        /// <param name="img"></param>
        /// <returns></returns>
        public static bool GetImageFromNet(string url, out Image img)
        {
            // img stays null whenever false is returned, so callers should check the result before
            // using it.
            img = null;
            try
            {
                System.Net.WebRequest webRequest = System.Net.WebRequest.Create(PubUtility.website + url);
                using (WebResponse webResponse = webRequest.GetResponse())
                {
                    // The out value is set before returning true; disposing the response does not
                    // affect the image because it reads from the in-memory copy.
                    img = Image.FromStream(ReadToMemory(webResponse.GetResponseStream()));
                    return true;
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Copies the stream into a MemoryStream that stays open for the image's lifetime.
        /// </summary>
        public static MemoryStream ReadToMemory(Stream source)
        {
            // The MemoryStream is never disposed here; the caller, usually an Image, takes
            // ownership of it.
            MemoryStream memoryStream = new MemoryStream();
            source.CopyTo(memoryStream);
            // Rewinding is required because CopyTo leaves the position at the end, and a decoder
            // reading from there would see no data.
            memoryStream.Position = 0;
            return memoryStream;
        }

        #endregion

        #region 上传图片
        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="idType"></param>
        /// <param name="id"></param>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public static bool UploadImageToWeb(WebUtility.IdType idType, int id,string imagePath)
        {
            WebClient webClient = new WebClient();
            // The query carries the enum's integer value, a fixed Version of 0 and the id, e.g.
            // IdType.CourseImage with id 15 gives IdType=2&Version=0&Id=15.
            string urlPram = "IdType=" + Convert.ToInt32(idType).ToString()
                            + "&Version=0"
                            + "&Id=" + id.ToString();
            // WebClient.UploadFile posts the file at imagePath and returns the raw response body.
            // Here nothing is caught, so network or file errors throw to the caller.
            byte[] responseArray = webClient.UploadFile(PubUtility.website+"/WebInteractive/ImageUpload.ashx?" + urlPram,
                                                        "POST", imagePath);
            // The reply bytes are decoded with Encoding.Default, the platform default encoding,
            // before being parsed as JSON.
            string json = Encoding.Default.GetString(responseArray);
            UploadInfo uploadInfo = JsonConvert.DeserializeObject<UploadInfo>(json);
            //返回信息
            return uploadInfo.IsSuccess;
        }
        #region 上传分时图片相关
        /// <summary>
        /// 上传图片到Web服务器上
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filePath"></param>
        /// <param name="uploadPath"></param>
        /// <returns></returns>
        public static bool UploadImage(int id,string filePath,out string uploadPath)
        {
            bool isSuccess = false;
            uploadPath = string.Empty;
            try
            {
                LanriLor.WebReference.MyWebService webService = new LanriLor.WebReference.MyWebService();
                // The service first hands out an upload slot; its CreateTime and UploadTempFileId
                // build the folder name used by the upload call below.
                LanriLor.WebReference.UploadTimeFileResult result = webService.GetUploadFileId(0);
                FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                // The whole file is loaded into one byte array sized from the stream length, so
                // memory use grows with the file size.
                byte[] imageBytes = new byte[fileStream.Length];
                fileStream.Read(imageBytes, 0, imageBytes.Length);
                fileStream.Close();
                // The path is the CreateTime formatted as yyyy-MM-dd, one space, then the temp
                // file id. It is assigned before the upload, so it may be filled even when false
                // is returned.
                uploadPath = result.UploadTempFile.CreateTime.ToString("yyyy-MM-dd") + " " + result.UploadTempFile.UploadTempFileId;
                // The stored name is the id plus the original extension, e.g. id 7 and a path
                // ending in a.PNG give 7.PNG.
                string fileName = id.ToString() +  Path.GetExtension(filePath);
                webService.UploadFile(0, uploadPath, fileName, imageBytes);
                // Success is reported once UploadFile returns without throwing; any exception
                // leaves isSuccess false and shows its message.
                isSuccess = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return isSuccess;
        }


        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="id"></param>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public static bool UploadImage(WebUtility.IdType idType, int id, string imagePath)
        {
            // Posts to the same endpoint with the same query as UploadImageToWeb but wraps the
            // work in try/catch and shows messages itself.
            WebClient webClient = new WebClient();
            string urlPram = "IdType=" + Convert.ToInt32(idType).ToString()
                            + "&Version=0"
                            + "&Id=" + id.ToString();
            try
            {
                byte[] responseArray = webClient.UploadFile(PubUtility.website + "/WebInteractive/ImageUpload.ashx?" + urlPram,
                                                        "POST", imagePath);
                string json = Encoding.Default.GetString(responseArray);
                UploadInfo uploadInfo = JsonConvert.DeserializeObject<UploadInfo>(json);
                // A reply with IsSuccess false is shown as an upload failure, separately from
                // exceptions, which show their own message.
                if (!uploadInfo.IsSuccess)
                {
                    MessageBox.Show("图片上传失败！");
                    return false;
                }

                //返回信息
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Like UploadImage but reads the reply as AddUploadInfo, so the server's new Id is
        /// returned through addId.
        /// </summary>
        public static bool AddUploadImage(WebUtility.IdType idType, int id, string imagePath,out int addId)
        {
            WebClient webClient = new WebClient();
            string urlPram = "IdType=" + Convert.ToInt32(idType).ToString()
                            + "&Version=0"
                            + "&Id=" + id.ToString();
            // addId starts at 0, so an exception before the reply is parsed leaves it 0.
            addId = 0;
            try
            {
                byte[] responseArray = webClient.UploadFile(PubUtility.website + "/WebInteractive/ImageUpload.ashx?" + urlPram,
                                                        "POST", imagePath);
                string json = Encoding.Default.GetString(responseArray);
                AddUploadInfo uploadInfo = JsonConvert.DeserializeObject<AddUploadInfo>(json);
                // addId is assigned before IsSuccess is checked, so it carries whatever Id the
                // reply held even when false is returned.
                addId = uploadInfo.Id;
                if (!uploadInfo.IsSuccess)
                {
                    MessageBox.Show("图片上传失败！");
                    return false;
                }

                //返回信息
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }
        #endregion
        #endregion
        #region 转换延长教学语言，与延长课程性质转为Item
        /// <summary>
        /// 转换延长教学语言，与延长课程性质转为Item
        /// </summary>
        /// <param name="webTeachingLanguageList"></param>
        /// <param name="webCourseNatureList"></param>
        /// <param name="teachingLanguageList"></param>
        /// <param name="courseNatureList"></param>
        public static void ConvertTeachingLanguageAndCoureNatureToItem(LanriLor.WebReference.TeachingLanguage[] webTeachingLanguageList, LanriLor.WebReference.CourseNature[] webCourseNatureList, out List<ComboBoxItem> teachingLanguageList, out List<ComboBoxItem> courseNatureList)
        {
            // A pure conversion with no network access; both out lists are created first, and a
            // null input array throws to the caller.
            teachingLanguageList = new List<ComboBoxItem>();
            courseNatureList = new List<ComboBoxItem>();
            foreach (LanriLor.WebReference.TeachingLanguage teachingLanguage in webTeachingLanguageList)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Value = teachingLanguage.TeachingLanguageId;
                item.Text = teachingLanguage.Name;
                teachingLanguageList.Add(item);
            }
            // Course natures are converted after teaching languages; each list keeps the order of
            // its source array.
            foreach (LanriLor.WebReference.CourseNature courseNature in webCourseNatureList)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Value = courseNature.CourseNatureId;
                item.Text = courseNature.Name;
                courseNatureList.Add(item);
            }
        }
        #endregion
        /// <summary>
        /// 上传返回信息
        /// </summary>
        private class UploadInfo
        {
            /// <summary>
            /// 是否为当前版本
            /// </summary>
            public bool IsCurrentVersion
            {
                get;
                set;
            }
            /// <summary>
            /// 是否上传成功
            /// </summary>
            public bool IsSuccess
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Json.NET fills these properties by matching the reply's JSON keys to the property names.
        /// Renaming a property would leave it at its default value.
        /// </summary>
        private class AddUploadInfo
        {
            /// <summary>
            /// This value is what AddUploadImage passes back through addId.
            /// </summary>
            public int Id { get; set; }

            public bool IsCurrentVersion { get; set; }

            public bool IsSuccess { get; set; }
        }

        /// <summary>
        /// Id类型
        /// </summary>
        public enum IdType
        {
            /// <summary>教师头像Id</summary>
            TeacherHeadImage = 0,
            /// <summary>学生头像Id</summary>
            StudentHeadImage = 1,
            /// <summary>课程图片Id</summary>
            CourseImage = 2,
            /// <summary>作业图片Id</summary>
            HomeworkImage = 3,
            /// <summary>
            /// The numeric values are sent as the IdType query parameter through Convert.ToInt32,
            /// so renumbering a member changes what the server receives.
            /// </summary>
            AddCertificatesImage = 4,
            UpdateCertificatesImage = 5
        }
       
    }
}
