/*
 * Moves courseware between the local machine and a web service on background threads. An upload
 * converts a Word or PowerPoint file into page images, checks that every page is landscape, and
 * sends the pages one by one; an immediate upload also registers the courseware and keeps its
 * images locally. A download fetches the page images of one course or of one courseware and
 * deletes stale local pages. Each public starter stores its arguments in instance fields and
 * starts a thread that runs a private worker, so one instance should run one operation at a time.
 * A Courseware.xml file next to the executable maps each courseware id to its course id and upload
 * time, and this mapping decides what needs downloading. Workers report progress through
 * Control.Invoke on the ProgressBar they were given, and they finish by calling the stored
 * callback on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LanriLor.Model;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using LanriLor.WebReference;
using LanriLor.WhiteBoard;
using System.Xml;
using OMCS.Engine.WhiteBoard;


#region  课件类
namespace LanriLor.Utility
{
    /// <summary>
    /// Every public starter writes the fields below and then starts _thread, and the worker reads
    /// those same fields. Starting another operation on the same instance while a worker runs
    /// replaces the values that worker is reading.
    /// </summary>
    public class UtilLectureFile
    {
        #region
        /// <summary>
        /// Only the course-wide download sets this label, and DownloadCoursewareImage shows it
        /// whenever there are pages to fetch and a progress bar was supplied.
        /// </summary>
        private Label _downPrompt;//下载提示标签
        private ProgressBar _progressBar;//进度条
        /// <summary>
        /// Written by both upload starters and by the course download, and read by the upload
        /// worker when it registers the courseware and by the course download worker.
        /// </summary>
        private int _teacherCourseId;//排课Id
        /// <summary>
        /// Holds the most recently started worker, which StopUpload aborts whatever kind of
        /// operation it is running.
        /// </summary>
        private Thread _thread;//线程
        /// <summary>
        /// Set only by the single-courseware download starter and read only by its worker.
        /// </summary>
        private int _coursewareId;//课件编号
        private string _fileName;//PPT、Word、Excel路径
        /// <summary>
        /// Set only by the converter's ProgressChanged callback. The upload worker relies on it for
        /// the page count, and on a fresh instance it stays 0 until the converter reports a page.
        /// </summary>
        private int _pageCount;//课件页数
        private bool _isImmediateUpload;//是否立即上传课件
        private string _content;//备注文本
        /// <summary>
        /// Local store for page images, a folder under Application.StartupPath. Every file in it is
        /// named by GetImageFileNameList, for example 12_003.png for page 3 of courseware 12.
        /// </summary>
        private static readonly string UPIMAGEDIRECTORYNAME = Path.DirectorySeparatorChar + "CoursewareImage" + Path.DirectorySeparatorChar;//课件图片所在文件夹名
        /// <summary>
        /// Used only by GetImagePathList, which downloads into this folder rather than into the
        /// CoursewareImage folder.
        /// </summary>
        private const string DOWNIMAGEDIRECTORYNAME = "\\Courseware";//下载课件图片所在文件夹名
        /// <summary>
        /// Appended directly to Application.StartupPath, so the index file always sits next to the
        /// executable.
        /// </summary>
        private const string XMLFILENAME = "\\Courseware.xml";//xml文件名

        #region 是否有子节点
        /// <summary>
        /// 是否有子节点
        /// </summary>
        /// <param name="node">XmlNode节点</param>
        /// <returns>是否有子节点</returns>
        private bool HasChildNodes(XmlNode node)
        {
            // Counts only element children: a node whose first child is a text node (named #text),
            // such as <Id>5</Id>, returns false. The method reads node.HasChildNodes, so a null
            // node throws.
            if (node.HasChildNodes && node.ChildNodes[0].Name != "#text")
                return true;
            return false;
        }
        #endregion

        #region 课件上传
        /// <summary>
        /// 立刻上传
        /// </summary>
        /// <param name="teacherCourseId">排课ID</param>
        /// <param name="fileName">课件文件，包括路径</param>
        /// <param name="content">备注文本</param>
        /// <param name="progressBar">进度条</param>
        /// <param name="uploadEndEvent">上传完成后触发的事件</param>
        public void ImmediateUpload(int teacherCourseId, string fileName, string content, ProgressBar progressBar, UploadEnd uploadEndEvent)
        {
            _teacherCourseId = teacherCourseId;
            _progressBar = progressBar;
            _uploadEndEvent = uploadEndEvent;
            _fileName = fileName;
            _content = content;
            _isImmediateUpload = true;
            //新开线程进行上传
            _thread = new Thread(new ThreadStart(BeforehandUpload));
            _thread.Start();
        }

        /// <summary>
        /// 进度条变化
        /// </summary>
        /// <param name="currentPageNum">当前页数</param>
        /// <param name="endPageNum">结束页数</param>
        private void ProgressChange(int currentPageNum, int endPageNum)
        {
            // This callback is the only place that stores the page count, so the checks and
            // uploads that follow use the last endPageNum the converter reported.
            _pageCount = endPageNum;
            if (_progressBar != null)
            {
                // Invoke runs the lambda on the bar's UI thread and waits for it, because the
                // converter raises this event on the worker thread.
                _progressBar.Invoke(new ProgressRefresh(() =>
                {
                    _progressBar.Value = currentPageNum + 1;
                    // The bar is sized for two passes over the pages, conversion then upload.
                    // Example: with 10 pages the maximum is 20; conversion fills it up to about
                    // 10, and the upload loop then moves it from 11 to 20.
                    _progressBar.Maximum = endPageNum * 2;
                    _progressBar.Refresh();
                }));
            }
        }

        /// <summary>
        /// 移动课件PPT、Word、Excel生成图片至课件图片所在文件夹
        /// </summary>
        /// <param name="fileName">PPT、Word、Excel临时路径不含拓展名</param>
        /// <param name="needsDownloadCourseware">数据库课件对象</param>
        /// <param name="isWord">是否为Word文档</param>
        private void MoveCoursewareImage(string fileName, LanriLor.WebReference.Courseware needsDownloadCourseware, bool isWord)
        {
            //保存课件图片所在文件
            string folderPath = Application.StartupPath + UPIMAGEDIRECTORYNAME;
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            // The destination names always end in .png, so for PowerPoint a file such as
            // Deck.pptx_002.jpg is stored as 42_002.png. DownloadCoursewareImage,
            // DeleteUselessCourseware and GetLocalCourseware all expect the .png name.
            List<string> imgNameList = GetImageFileNameList(needsDownloadCourseware.CoursewareId, needsDownloadCourseware.PageCount);
            int pageIndex = 1;
            foreach (string imgName in imgNameList)
            {
                string filePath = fileName + "_" + pageIndex.ToString().PadLeft(3, '0');
                filePath += isWord ? ".png" : ".jpg";
                // File.Move throws if the destination name already exists. The exception reaches
                // the catch in the upload worker, which reports it as a failed upload.
                File.Move(filePath, folderPath + imgName);
                pageIndex++;
            }
        }

        /// <summary>
        /// 提前上传课件
        /// </summary>
        /// <param name="teacherCourseId">排课ID</param>
        /// <param name="fileName">课件文件，包括路径</param>
        /// <param name="progressBar">进度条</param>
        /// <param name="UploadEndEvent">上传完成后触发的事件</param>
        public void BeforehandUpload(int teacherCourseId, string fileName, ProgressBar progressBar, UploadEnd uploadEndEvent)
        {
            _teacherCourseId = teacherCourseId;
            _progressBar = progressBar;
            _uploadEndEvent = uploadEndEvent;
            _fileName = fileName;
            _content = null;
            _isImmediateUpload = false;
            //新开线程进行上传
            _thread = new Thread(new ThreadStart(BeforehandUpload));
            _thread.Start();
        }

        /// <summary>
        /// 提前上传
        /// </summary>
        private void BeforehandUpload()
        {
            //进度条初始化
            if (_progressBar != null)
            {
                _progressBar.Invoke(new ProgressRefresh(() =>
                {
                    _progressBar.Value = 0;
                    _progressBar.Maximum = 10;
                    _progressBar.Refresh();
                }));
            }

            // Declared outside the try because the success callback after the try reads its
            // UploadTempFile. That code is reached only when the try finished without returning,
            // which means this value was set.
            UploadTimeFileResult uploadResult = null;
            //上传、添加、移动文件
            try
            {
                //判断文件类型,获取Key
                string key = Path.GetExtension(_fileName).ToLower();
                // Only .doc, .docx, .ppt and .pptx set a prefix. Word pages are looked up as
                // Name_001.png, and PowerPoint pages keep the extension in the prefix, as in
                // Name.pptx_001.jpg.
                string coursewarePreName = string.Empty;//课件PPT、Word、Excel临时目录
                string tempPath = Application.StartupPath + "\\ConvertImage";

                ImageConverterFactory icf = new ImageConverterFactory();
                IImageConverter ic = icf.CreateImageConverter(key);
                bool isWord = true;

                switch (key)
                {
                    case ".docx":
                    case ".doc":
                        coursewarePreName = tempPath + "\\" + Path.GetFileNameWithoutExtension(_fileName);
                        isWord = true;
                        break;
                    case ".ppt":
                    case ".pptx":
                        coursewarePreName = tempPath + "\\" + Path.GetFileNameWithoutExtension(_fileName) + key;
                        isWord = false;
                        break;
                }

                //保存课件图片
                ic.ProgressChanged += new ESBasic.CbGeneric<int, int>(ProgressChange);
                ic.ConvertToImage(_fileName, tempPath);

                #region 判断是否冲包含无效页
                //判断是否冲包含无效页
                if (_pageCount == 0)
                {
                    UploadResult(false, "课件上传失败，无法转换成图片！");
                    return;
                }
                else
                {
                    // Pages are numbered from 1 and padded to three digits, so page 7 is _007.
                    for (int i = 1; i <= _pageCount; i++)
                    {
                        string filePath = coursewarePreName + "_" + i.ToString().PadLeft(3, '0');
                        filePath += isWord ? ".png" : ".jpg";
                        FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                        System.Drawing.Image img = System.Drawing.Image.FromStream(stream);
                        //1.3浮点数算法，实际1.13976
                        //保证图片都加载进去，只为了显示和打印，并不代表文件真正是16:9或4:3
                        bool isVerticalScreen = (img.Height * 1.3 < img.Width);//横纵屏
                        stream.Close();
                        stream.Dispose();
                        if (!isVerticalScreen)
                        {
                            UploadResult(false, "请将纸张方向设置为横向！");
                            return;
                        }
                    }
                }
                #endregion

                //获取上传文件Id
                MyWebService server = new MyWebService();
                // Each service result is checked for version first and then for success. An
                // outdated client gets PubUtility.OldVersionPrompt, and any other failure passes
                // on the server's ErrorPrompt.
                uploadResult = server.GetUploadFileId(0);
                if (!uploadResult.IsCurrentVersion)
                {
                    UploadResult(false, PubUtility.OldVersionPrompt);
                    return;
                }
                if (!uploadResult.IsSuccess)
                {
                    UploadResult(false, uploadResult.ErrorPrompt);
                    return;
                }

                // The upload folder name is the temp file's creation date in yyyy-MM-dd form, a
                // space, and the temp file id. Every page of this upload goes into that one
                // folder.
                string directoryName = uploadResult.UploadTempFile.CreateTime.ToString("yyyy-MM-dd") + " " + uploadResult.UploadTempFile.UploadTempFileId.ToString();
                ProgressRefresh pr = null;
                for (int i = 1; i <= _pageCount; i++)
                {
                    string filePath = coursewarePreName + "_" + i.ToString().PadLeft(3, '0');
                    filePath += isWord ? ".png" : ".jpg";
                    FileStream file = new FileStream(filePath, FileMode.Open);
                    // The whole page image is read into memory and sent as one byte array per
                    // call.
                    byte[] fileData = new byte[file.Length];
                    file.Read(fileData, 0, fileData.Length);
                    file.Close();
                    // Only the bare file name is sent, for example Deck.pptx_001.jpg, so the
                    // server sees the converter's name and not the id-based local name.
                    filePath = Path.GetFileName(filePath);
                    Result uploadFileResult = server.UploadFile(0, directoryName, filePath, fileData);
                    if (!uploadFileResult.IsCurrentVersion)
                    {
                        UploadResult(false, PubUtility.OldVersionPrompt);
                        return;
                    }
                    if (!uploadFileResult.IsSuccess)
                    {
                        UploadResult(false, uploadFileResult.ErrorPrompt);
                        return;
                    }
                    if (_progressBar != null)
                    {
                        if (pr == null)
                        {
                            // The delegate is built once and reused. It reads the loop variable i
                            // when Invoke runs it, and since Invoke waits for it the bar shows the
                            // current page. Example: with 10 pages, page 3 sets the value to 13.
                            pr = new ProgressRefresh(() =>
                            {
                                _progressBar.Value = _pageCount + i;
                                _progressBar.Refresh();
                            });
                        }
                        _progressBar.Invoke(pr);
                    }

                   
                }

                if (_isImmediateUpload)
                {
                    //2、添加课件
                    LanriLor.WebReference.Courseware webCourseware = new LanriLor.WebReference.Courseware();
                    // The temporary upload id becomes the courseware id. That id names the local
                    // images in MoveCoursewareImage and is the key in Courseware.xml.
                    webCourseware.CoursewareId = uploadResult.UploadTempFile.UploadTempFileId;
                    webCourseware.UploadTime = uploadResult.UploadTempFile.CreateTime;
                    webCourseware.Name = Path.GetFileNameWithoutExtension(_fileName);
                    // A null content, which BeforehandUpload always sets, falls back to the file
                    // name without extension.
                    webCourseware.Content = _content == null ? webCourseware.Name : _content;
                    webCourseware.PageCount = _pageCount;
                    Result addResult = server.AddCourseware(0, _teacherCourseId, webCourseware);
                    if (!addResult.IsCurrentVersion)
                    {
                        UploadResult(false, PubUtility.OldVersionPrompt);
                        return;
                    }
                    if (!addResult.IsSuccess)
                    {
                        UploadResult(false, addResult.ErrorPrompt);
                        return;
                    }

                    //4、将课件图片复制到课件图片文件夹
                    MoveCoursewareImage(coursewarePreName, webCourseware, isWord);

                    //5、修改xml文件
                    Dictionary<int, XmlCourseware> xmlCoursewareList = this.ReadXmlCoursewareList();
                    XmlCourseware xmlCoursewareExecute = new XmlCourseware();
                    xmlCoursewareExecute.TeacherCourseId = _teacherCourseId;
                    xmlCoursewareExecute.UploadTime = webCourseware.UploadTime;
                    xmlCoursewareList.Add(webCourseware.CoursewareId, xmlCoursewareExecute);
                    this.WriteXmlCoursewareList(xmlCoursewareList);
                }
            }
            catch (Exception ex)
            {
                // Catches any failure from conversion, file access, the web service or the XML
                // update. Only the message reaches the callback, and later steps do not run.
                UploadResult(false, ex.Message);
                return;
            }


            // On success the Model carries only the page count, id, upload time and name. For an
            // upload that is not immediate, the id is the temporary upload id.
            if (_uploadEndEvent != null)
            {
                UploadResult uploadResult2 = new UploadResult();
                uploadResult2.Model = new LanriLor.WebReference.Courseware();
                uploadResult2.Model.PageCount = _pageCount;
                uploadResult2.Model.CoursewareId = uploadResult.UploadTempFile.UploadTempFileId;
                uploadResult2.Model.UploadTime = uploadResult.UploadTempFile.CreateTime;
                uploadResult2.Model.Name = Path.GetFileNameWithoutExtension(_fileName);

                uploadResult2.Success = true;
                uploadResult2.ErrorPrompt = string.Empty;
                _uploadEndEvent(uploadResult2);
            }
        }


        /// <summary>
        /// 停止上传
        /// </summary>
        public void StopUpload()
        {
            // Thread.Abort raises ThreadAbortException in whichever worker is running. In the
            // upload and download workers the catch (Exception) blocks catch it, so the callback
            // reports a failure before the abort ends the thread.
            if (_thread != null)
            {
                _thread.Abort();
                _thread = null;
            }
        }

        #endregion
        #region 重新开始上传
        /// <summary>
        /// 重新开始上传
        /// </summary>
        /// <param name="coursewareId">课件Id</param>
        /// <param name="fileName">课件路径，包括文件名</param>
        /// <param name="progressBar">进度条</param>
        public void AgainUpload(int coursewareId, string fileName, ProgressBar progressBar)
        {
        }
        #endregion
        #region  返回上传结果

        /// <summary>
        /// 返回上传结果
        /// </summary>
        /// <param name="isSuccess">是否成功</param>
        /// <param name="errorPrompt">错误提示语</param>
        private void UploadResult(bool isSuccess, string errorPrompt)
        {
            //上传完成后触发的事件
            if (_uploadEndEvent != null)
            {
                UploadResult uploadResult = new UploadResult();
                uploadResult.Success = isSuccess;
                uploadResult.ErrorPrompt = errorPrompt;
                _uploadEndEvent(uploadResult);
            }
        }
        #endregion
        /// <summary>
        /// 上传完成后触发的委托事件
        /// </summary>
        /// <param name="result">上传结果</param>
        public delegate void UploadEnd(UploadResult result);
        /// <summary>
        /// A private field-like event, so the class can invoke it directly. Each starter replaces
        /// it with the delegate passed in rather than adding to it.
        /// </summary>
        private event UploadEnd _uploadEndEvent;
        #endregion

        #region 批量下载课件

        /// <summary>
        /// 上读Xml文件（获取每一个课件最新更新时间）
        /// </summary>
        /// <returns>Xml课件集合</returns>
        private Dictionary<int, XmlCourseware> ReadXmlCoursewareList()
        {
            // A missing file or an empty Root element both produce an empty map, so on a first run
            // every courseware counts as new.
            Dictionary<int, XmlCourseware> xmlCoursewareList = new Dictionary<int, XmlCourseware>();//存放xml文件的每一个课件所有数据
            if (!File.Exists(Application.StartupPath + XMLFILENAME))
            {
                return xmlCoursewareList;
            }
            XmlDocument config = new XmlDocument();
            // Clearing the resolver keeps Load from resolving external DTDs or entities that the
            // file refers to.
            config.XmlResolver = null;
            config.Load(Application.StartupPath + XMLFILENAME);
            // Expects a Root element at the top. If there is none, SelectSingleNode returns null
            // and HasChildNodes throws.
            XmlNode xnRoot = config.SelectSingleNode("Root");
            if (!HasChildNodes(xnRoot))
            {
                return xmlCoursewareList;
            }
            XmlNodeList xnlTypes = xnRoot.ChildNodes;

            foreach (XmlNode xn in xnlTypes)
            {
                if (HasChildNodes(xn))
                {
                    XmlNodeList xnlColumns = xn.ChildNodes;
                    // Each field that parses adds one. An entry is kept only when the count
                    // reaches 3, so a record with a missing or unparsable Id, TeacherCourseId or
                    // UploadTime is skipped.
                    short completeCount = 0; //记录应该赋值的个数
                    int coursewareId = 0;
                    int teacherCourseId = 0;
                    DateTime uploadTime = DateTime.MinValue;
                    foreach (XmlNode node in xnlColumns)
                    {
                        if (node.Name == "Id")
                        {
                            if (!int.TryParse(node.InnerText, out coursewareId))
                                continue;
                            completeCount++;
                        }
                        if (node.Name == "TeacherCourseId")
                        {
                            if (!int.TryParse(node.InnerText, out teacherCourseId))
                                continue;
                            completeCount++;
                        }
                        if (node.Name == "UploadTime")
                            if (DateTime.TryParse(node.InnerText, out  uploadTime))
                                completeCount++;
                    }
                    // A record that repeats a field can also reach 3. Two records with the same Id
                    // make Add throw, and that exception goes to the calling worker's catch.
                    if (completeCount >= 3)
                    {
                        XmlCourseware xmlCourseware = new XmlCourseware();
                        xmlCourseware.TeacherCourseId = teacherCourseId;
                        xmlCourseware.UploadTime = uploadTime;
                        xmlCoursewareList.Add(coursewareId, xmlCourseware);
                    }
                }

            }
            return xmlCoursewareList;
        }

        /// <summary>
        /// 写Xml文件（获取每一个课件最新更新时间）
        /// </summary>
        /// <param name="xmlCoursewareList">xml课件集合</param>
        private void WriteXmlCoursewareList(Dictionary<int, XmlCourseware> xmlCoursewareList)
        {
            // Rebuilds the whole file from the map each time, so any record that is not in the map
            // disappears from the file.
            XmlDocument config = new XmlDocument();
            XmlNode xndec = config.CreateXmlDeclaration("1.0", "utf-8", "");
            config.AppendChild(xndec);
            XmlNode xnRoot = config.CreateElement("Root");
            config.AppendChild(xnRoot);
            foreach (KeyValuePair<int, XmlCourseware> pair in xmlCoursewareList)
            {
                XmlNode xnCourseware = config.CreateElement("Courseware");
                xnRoot.AppendChild(xnCourseware);

                XmlNode node = config.CreateNode(XmlNodeType.Element, "Id", null);
                node.InnerText = pair.Key.ToString();
                xnCourseware.AppendChild(node);

                node = config.CreateNode(XmlNodeType.Element, "TeacherCourseId", null);
                node.InnerText = pair.Value.TeacherCourseId.ToString();
                xnCourseware.AppendChild(node);

                node = config.CreateNode(XmlNodeType.Element, "UploadTime", null);
                // The time is written with the current culture's default format, and
                // DateTime.TryParse in ReadXmlCoursewareList reads it back with the same culture.
                node.InnerText = pair.Value.UploadTime.ToString();
                xnCourseware.AppendChild(node);
            }
            config.Save(Application.StartupPath + XMLFILENAME);
        }

        /// <summary>
        /// 获取需要下载课件集合
        /// </summary>
        /// <param name="webCoursewareResultList">数据库课件集合</param>
        /// <param name="xmlCoursewareList">xml课件集合</param>
        /// <returns>获取需要下载课件集合</returns>
        private List<LanriLor.WebReference.Courseware> GetNeedsDownloadCoursewareList(LanriLor.WebReference.Courseware[] webCoursewareResultList, Dictionary<int, XmlCourseware> xmlCoursewareList)
        {
            List<LanriLor.WebReference.Courseware> needsDownloadCoursewareList = new List<LanriLor.WebReference.Courseware>();//需要下载课件集合
            foreach (LanriLor.WebReference.Courseware model in webCoursewareResultList)
            {
                if (!xmlCoursewareList.ContainsKey(model.CoursewareId))//数据库的课件在xml文件中不存在
                    needsDownloadCoursewareList.Add(model);
                else if (xmlCoursewareList[model.CoursewareId].TeacherCourseId != model.TeacherCourseId)//xml文件中记录的排课与数据库中的不同
                    needsDownloadCoursewareList.Add(model);
            }
            return needsDownloadCoursewareList;
        }

        /// <summary>
        /// 删除无用课件
        /// </summary>
        /// <param name="oldCoursewareIdList">以前存在全部Id集合</param>
        /// <param name="webCoursewareResultList">数据库课件集合</param>
        private void DeleteUselessCoursewareList(List<int> oldCoursewareIdList, LanriLor.WebReference.Courseware[] webCoursewareResultList)
        {
            //获取到最新的需要删除的代码
            List<String> imageList = new List<string>();
            foreach (LanriLor.WebReference.Courseware model in webCoursewareResultList)
            {
                List<string> modexImageList = GetImageFileNameList(model.CoursewareId, model.PageCount);
                foreach (string image in modexImageList)
                {
                    imageList.Add(image);
                }
            }

            List<FileInfo> deleteFileList = new List<FileInfo>();//需要删除的文件
            DirectoryInfo folder = new DirectoryInfo(Application.StartupPath + UPIMAGEDIRECTORYNAME);
            //获取Id相同的文件
            foreach (int id in oldCoursewareIdList)
            {
                FileInfo[] fileList = folder.GetFiles(id.ToString() + "_*.png");
                foreach (FileInfo file in fileList)
                {
                    if (!imageList.Contains(file.Name.ToLower()))
                        deleteFileList.Add(file);
                }
            }
            foreach (FileInfo file in deleteFileList)
            {
                // A file that cannot be deleted is skipped, so cleanup never fails the download.
                try { File.Delete(file.FullName); }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// 根据课件Id获取该课件获取该课件所有页的名字
        /// </summary>
        /// <param name="coursewareId">课件ID</param>
        /// <param name="pageCount">课件页数</param>
        /// <returns>所有路径</returns>
        private List<string> GetImageFileNameList(int coursewareId, int pageCount)
        {
            // Produces names from 1 to pageCount, such as 12_001.png to 12_003.png for three
            // pages. A page count of 0 or less gives an empty list.
            List<String> imageList = new List<string>();
            for (int i = 1; i <= pageCount; i++)
            {
                imageList.Add(coursewareId.ToString() + "_" + i.ToString().PadLeft(3, '0') + ".png");
            }
            return imageList;
        }


        /// <summary>
        /// 下载课件文件
        /// </summary>
        /// <param name="needsDownloadCoursewareList">最新的课件集合</param>
        private void DownloadCoursewareImage(List<LanriLor.WebReference.Courseware> needsDownloadCoursewareList)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            //课件图片文件夹
            string folderPath = Application.StartupPath + UPIMAGEDIRECTORYNAME;
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            DirectoryInfo directory = new DirectoryInfo(folderPath);
            FileInfo[] fileList = directory.GetFiles();//获取文件夹里面的所有文件信息

            //删除需要下载课件的文件
            foreach (LanriLor.WebReference.Courseware model in needsDownloadCoursewareList)
            {
                foreach (FileInfo file in fileList)
                {
                    // The underscore keeps id 1 from matching the files of id 12, because
                    // 12_001.png does not start with 1_.
                    if (file.Name.StartsWith(model.CoursewareId.ToString() + "_"))
                        file.Delete();
                }
            }
            //下载图片
            int downFileCount = 0;
            foreach (LanriLor.WebReference.Courseware model in needsDownloadCoursewareList)
            {
                downFileCount += model.PageCount;
            }

            //显示进度条
            if (downFileCount > 0 && _progressBar != null)
            {
                _progressBar.Invoke(new ProgressRefresh(() =>
                {
                    _downPrompt.Visible = true;
                    _progressBar.Maximum = downFileCount;
                    _progressBar.Value = 0;
                    _progressBar.Visible = true;
                }));
            }

            foreach (LanriLor.WebReference.Courseware model in needsDownloadCoursewareList)
            {
                // Backslashes in the server's image path become slashes, so the URL is
                // PubUtility.website, then the folder path, then a name such as 12_001.png.
                string filePath = model.ImagePath.Replace("\\", "/");
                List<string> imageList = GetImageFileNameList(model.CoursewareId, model.PageCount);
                foreach (string image in imageList)
                {
                    // Each page is saved under the same name locally, in the CoursewareImage
                    // folder.
                    client.DownloadFile(PubUtility.website + filePath + image, folderPath + image);
                    if (_progressBar != null)
                    {
                        _progressBar.Invoke(new ProgressRefresh(() =>
                        {
                            _progressBar.Value += 1;
                            _progressBar.Refresh();
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// 返回本地WebCourseware
        /// </summary>
        /// <param name="coursewareResult"></param>
        /// <returns></returns>
        public CoursewareImage GetLocalCourseware(LanriLor.WebReference.Courseware coursewareResult)
        {
            CoursewareImage coursewareImage = new CoursewareImage();
            coursewareImage.CoursewareId = coursewareResult.CoursewareId;
            coursewareImage.PageCount = coursewareResult.PageCount;
            coursewareImage.Name = coursewareResult.Name;
            coursewareImage.Content = coursewareResult.Content;
            coursewareImage.UploadTime = coursewareResult.UploadTime;
            coursewareImage.ImageFilePathList = GetImageFileNameList(coursewareResult.CoursewareId, coursewareResult.PageCount);
            for (int i = 0; i < coursewareImage.ImageFilePathList.Count; i++)
                coursewareImage.ImageFilePathList[i] = Application.StartupPath + UPIMAGEDIRECTORYNAME + coursewareImage.ImageFilePathList[i];
            return coursewareImage;
        }

        /// <summary>
        /// 获取以前存在某一排课课件集合
        /// </summary>
        /// <param name="teacherCourseId">排课ID</param>
        /// <param name="xmlCoursewareList">xml课件集合</param>
        /// <returns>以前存在某一排课课件集合</returns>
        private List<int> GetOldCoursewareIdList(int teacherCourseId, Dictionary<int, XmlCourseware> xmlCoursewareList)
        {
            List<int> oldCoursewareIDList = new List<int>();
            foreach (KeyValuePair<int, XmlCourseware> pair in xmlCoursewareList)
            {
                if (pair.Value.TeacherCourseId == teacherCourseId)
                    oldCoursewareIDList.Add(pair.Key);
            }
            return oldCoursewareIDList;
        }

        /// <summary>
        /// 刷新xmlCoursewareList
        /// </summary>
        /// <param name="oldCoursewareIdList">以前某课件集合</param>
        /// <param name="webCoursewareResultList">新的课件集合</param>
        /// <param name="xmlCoursewareList">xml课件集合</param>
        private void RefreshxmlCoursewareList(List<int> oldCoursewareIdList, LanriLor.WebReference.Courseware[] webCoursewareResultList, Dictionary<int, XmlCourseware> xmlCoursewareList)
        {
            foreach (int oldCoursewareId in oldCoursewareIdList)
            {
                xmlCoursewareList.Remove(oldCoursewareId);
            }

            foreach (LanriLor.WebReference.Courseware model in webCoursewareResultList)
            {
                XmlCourseware xmlCourseware = new XmlCourseware();
                xmlCourseware.TeacherCourseId = model.TeacherCourseId;
                xmlCourseware.UploadTime = model.UploadTime;
                if (xmlCoursewareList.ContainsKey(model.CoursewareId))
                {
                    // An id that stays in the map at this point belongs to another course, and the
                    // update moves it to this course with the server's upload time.
                    xmlCoursewareList[model.CoursewareId].TeacherCourseId = model.TeacherCourseId;
                    xmlCoursewareList[model.CoursewareId].UploadTime = model.UploadTime;
                }
                else
                    xmlCoursewareList.Add(model.CoursewareId, xmlCourseware);
            }
        }

        /// <summary>
        /// 返回下载某一排课的量子课件集合
        /// </summary>
        /// <param name="coursewareImageList">课件集合</param>
        /// <param name="success">课件集合</param>
        /// <param name="errorPrompt">错误提示语</param>
        private void SetAllDownloadResult(List<CoursewareImage> coursewareImageList, bool success, string errorPrompt)
        {
            DownloadAllCoursewareImageResult downloadAllCoursewareImageResult = new DownloadAllCoursewareImageResult();
            // The dictionary is keyed by courseware id, so a list with the same id twice would
            // make Add throw. On failure the dictionary stays empty.
            downloadAllCoursewareImageResult.CoursewareImageList = new Dictionary<int, CoursewareImage>();
            downloadAllCoursewareImageResult.Success = success;
            downloadAllCoursewareImageResult.ErrorPrompt = errorPrompt;
            if (coursewareImageList != null)
            {
                foreach (CoursewareImage coursewareImage in coursewareImageList)
                {
                    downloadAllCoursewareImageResult.CoursewareImageList.Add(coursewareImage.CoursewareId, coursewareImage);
                }
            }
            if (_downloadAllCoursewareEndEvent != null)
                _downloadAllCoursewareEndEvent(downloadAllCoursewareImageResult);
        }

        /// <summary>
        /// 根据排课Id查询排课下所有课件
        /// </summary>
        private void GetCoursewareAndImageByTeacherCourseId()
        {
            if (_progressBar != null)
            {
                _progressBar.Invoke(new ProgressRefresh(() =>
                {
                    _progressBar.Value = 0;
                    _progressBar.Refresh();
                }));
            }

            MyWebService server = new MyWebService();

            try
            {
                // The first argument is 0 in every service call in this class.
                MultCoursewareResult courseware = server.GetCoursewareListByTeacherCourseId(0, _teacherCourseId);
                if (!courseware.IsCurrentVersion)
                {
                    this.SetAllDownloadResult(null, false, PubUtility.OldVersionPrompt);
                    return;
                }

                if (!courseware.IsSuccess)
                {
                    this.SetAllDownloadResult(null, false, courseware.ErrorPrompt);
                    return;
                }



                LanriLor.WebReference.Courseware[] webCoursewareResultList = courseware.CoursewareList;
                Dictionary<int, XmlCourseware> xmlCoursewareList = ReadXmlCoursewareList();


                //获取需要下载课件集合
                List<LanriLor.WebReference.Courseware> needsDownloadCoursewareList = GetNeedsDownloadCoursewareList(webCoursewareResultList, xmlCoursewareList);

                //下载课件图片
                DownloadCoursewareImage(needsDownloadCoursewareList);


                //从数据库获取的   这里获取到的是 删除无用的图片
                //获取某一排课所有课件集合
                List<int> oldCoursewareIdList = GetOldCoursewareIdList(_teacherCourseId, xmlCoursewareList);

                //删除无用课件
                DeleteUselessCoursewareList(oldCoursewareIdList, webCoursewareResultList);

                //刷新xmlCoursewareList
                RefreshxmlCoursewareList(oldCoursewareIdList, webCoursewareResultList, xmlCoursewareList);

                //获取要返回课件集合
                List<CoursewareImage> coursewareImageList = new List<CoursewareImage>();
                //遍历自己数据库返回的课件集合
                foreach (LanriLor.WebReference.Courseware model in webCoursewareResultList)
                {
                    // Copies only the fields GetLocalCourseware reads, and TeacherCourseId and
                    // ImagePath are not among them.
                    LanriLor.WebReference.Courseware courseware2 = new LanriLor.WebReference.Courseware();
                    courseware2.CoursewareId = model.CoursewareId;
                    courseware2.PageCount = model.PageCount;
                    courseware2.Name = model.Name;
                    courseware2.Content = model.Content;
                    courseware2.UploadTime = model.UploadTime;
                    CoursewareImage courseImage = GetLocalCourseware(courseware2);
                    coursewareImageList.Add(courseImage);
                }

                ////更新课件xml文件
                this.WriteXmlCoursewareList(xmlCoursewareList);
                this.SetAllDownloadResult(coursewareImageList, true, string.Empty);
            }
            catch (Exception ex)
            {
                this.SetAllDownloadResult(null, false, ex.Message);
            }
        }

        /// <summary>
        /// 根据排课Id获取排课下所有课件
        /// </summary>
        /// <param name="teacherCourseId">排课ID</param>
        /// <param name="progressBar">进度条</param>
        /// <param name="DownloadAllCoursewareEndEvent"></param>
        public void GetCoursewareAndImageByTeacherCourseId(int teacherCourseId, Label downPrompt, ProgressBar progressBar, DownloadAllCoursewareEnd downloadAllCoursewareEndEvent)
        {
            _downPrompt = downPrompt;
            _progressBar = progressBar;
            _teacherCourseId = teacherCourseId;
            _downloadAllCoursewareEndEvent = downloadAllCoursewareEndEvent;

            //新开线程进行下载
            _thread = new Thread(new ThreadStart(GetCoursewareAndImageByTeacherCourseId));
            _thread.Start();
        }

        /// <summary>
        /// 返回某一课件
        /// </summary>
        /// <param name="coursewareImage">课件集合</param>
        /// <param name="success">课件集合</param>
        /// <param name="errorPrompt">错误提示语</param>
        private void SetSingleDownloadResult(CoursewareImage coursewareImage, bool success, string errorPrompt)
        {
            DownloadSingleCoursewareImageResult result = new DownloadSingleCoursewareImageResult();
            result.CoursewareImage = coursewareImage;
            result.Success = success;
            result.ErrorPrompt = errorPrompt;
            if (_downloadSingleCoursewareEndEvent != null)
                _downloadSingleCoursewareEndEvent(result);
        }



        /// <summary>
        /// 下载完后把没有用的课件删除掉
        /// </summary>
        /// <param name="webCoursewareResult"></param>
        private void DeleteUselessCourseware(LanriLor.WebReference.Courseware webCoursewareResult)
        {
            //获取最新的需要删除的代码
            List<string> imageList = new List<string>();
            List<string> modexImageList = GetImageFileNameList(webCoursewareResult.CoursewareId, webCoursewareResult.PageCount);
            foreach (string image in modexImageList)
            {
                imageList.Add(image);
            }

            List<FileInfo> deleteFileList = new List<FileInfo>();//需要删除的文件
            DirectoryInfo folder = new DirectoryInfo(Application.StartupPath + UPIMAGEDIRECTORYNAME);
            //获取Id相同的文件
            FileInfo[] fileList = folder.GetFiles(webCoursewareResult.CoursewareId.ToString() + "_*.png");
            foreach (FileInfo file in fileList)
            {
                if (!imageList.Contains(file.Name.ToLower()))
                    deleteFileList.Add(file);
            }

            //删除文件
            foreach (FileInfo file in deleteFileList)
            {
                try { File.Delete(file.FullName); }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// 根据课件Id获取课件
        /// </summary>
        private void GetCoursewareAndImageById()
        {
            if (_progressBar != null)
            {
                _progressBar.Invoke(new ProgressRefresh(() =>
                {
                    _progressBar.Value = 0;
                    _progressBar.Refresh();
                }));
            }

            MyWebService server = new MyWebService();

            try
            {
                CoursewareResult courseware = server.GetCoursewareById(0, _coursewareId);
                if (!courseware.IsCurrentVersion)
                {
                    this.SetSingleDownloadResult(null, false, PubUtility.OldVersionPrompt);
                    return;
                }

                if (!courseware.IsSuccess)
                {
                    this.SetSingleDownloadResult(null, false, courseware.ErrorPrompt);
                    return;
                }

                LanriLor.WebReference.Courseware webCoursewareResult = courseware.Courseware;


                Dictionary<int, XmlCourseware> xmlCoursewareList = ReadXmlCoursewareList();//存放xml文件的数据
                List<LanriLor.WebReference.Courseware> needsDownloadCoursewareList = new List<LanriLor.WebReference.Courseware>();//需要下载课件集合
                if (xmlCoursewareList.ContainsKey(webCoursewareResult.CoursewareId))//数据库的课件在xml文件中存在
                {
                    XmlCourseware xmlCourseware = xmlCoursewareList[webCoursewareResult.CoursewareId];
                    // An equal or newer recorded time means the local pages are used as they are,
                    // and neither the index nor any files change.
                    if (xmlCourseware.UploadTime < webCoursewareResult.UploadTime)//xml文件中的上传时间比数据库中的时间早
                    {
                        // The entry is removed here because the Add after the download would
                        // otherwise throw on the existing key.
                        xmlCoursewareList.Remove(webCoursewareResult.CoursewareId);
                        needsDownloadCoursewareList.Add(webCoursewareResult);
                    }
                }
                else//数据库的课件在xml文件中不存在
                {
                    needsDownloadCoursewareList.Add(webCoursewareResult);
                }


                if (needsDownloadCoursewareList.Count > 0)
                {
                    //下载课件图片
                    DownloadCoursewareImage(needsDownloadCoursewareList);

                    //删除无用课件
                    DeleteUselessCourseware(webCoursewareResult);

                    //添加新课件
                    XmlCourseware xmlCourseware = new XmlCourseware();
                    xmlCourseware.TeacherCourseId = webCoursewareResult.TeacherCourseId;
                    xmlCourseware.UploadTime = webCoursewareResult.UploadTime;
                    // The entry records the server's course id. A later course download then
                    // treats this courseware as belonging to that course.
                    xmlCoursewareList.Add(webCoursewareResult.CoursewareId, xmlCourseware);

                    ////更新课件xml文件
                    this.WriteXmlCoursewareList(xmlCoursewareList);
                }

                LanriLor.WebReference.Courseware courseware2 = new LanriLor.WebReference.Courseware();
                courseware2.CoursewareId = webCoursewareResult.CoursewareId;
                courseware2.PageCount = webCoursewareResult.PageCount;
                courseware2.Name = webCoursewareResult.Name;
                courseware2.Content = webCoursewareResult.Content;
                courseware2.UploadTime = webCoursewareResult.UploadTime;
                CoursewareImage coursewareImage = GetLocalCourseware(courseware2);
                this.SetSingleDownloadResult(coursewareImage, true, string.Empty);
            }
            catch (Exception ex)
            {
                this.SetSingleDownloadResult(null, false, ex.Message);
            }
        }

        /// <summary>
        /// 根据课件Id下载课件
        /// </summary>
        /// <param name="coursewareId">课件ID</param>
        /// <param name="progressBar">进度条</param>
        public void GetCoursewareAndImageById(int coursewareId, ProgressBar progressBar, DownloadSingleCoursewareEnd downloadSingleCoursewareEndEvent)
        {
            _progressBar = progressBar;
            _coursewareId = coursewareId;
            _downloadSingleCoursewareEndEvent = downloadSingleCoursewareEndEvent;

            //新开线程进行下载
            _thread = new Thread(new ThreadStart(GetCoursewareAndImageById));
            _thread.Start();
        }

        #endregion
        /// <summary>
        /// 返回下载图片地址
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="filePath">数据库中存放图片的地址</param>
        /// <param name="pageCount">课件页数</param>
        private List<string> GetImagePathList(int id, string filePath, int pageCount)
        {
            List<string> imagePathList = new List<string>();
            try
            {

                for (int i = 1; i <= pageCount; i++)
                {
                    int index = filePath.LastIndexOf('.');
                    //第一步获取了需要下载的url
                    string url = PubUtility.website + filePath.Remove(index - 1) + id.ToString() + "_" + i.ToString().PadLeft(3, '0') + ".png";
                    //第二步获取
                    string folderPath = Application.StartupPath + DOWNIMAGEDIRECTORYNAME;
                    string path = folderPath + "\\" + id.ToString() + "_" + i.ToString().PadLeft(3, '0') + ".png";
                    if (!Directory.Exists(folderPath))
                        Directory.CreateDirectory(folderPath);
                    //第三步下载
                    System.Net.WebClient client = new System.Net.WebClient();
                    client.DownloadFile(url, path);
                    imagePathList.Add(path);
                }
            }
            catch (Exception ex)
            {
                // The message box is shown on the calling thread.
                MessageBox.Show(ex.Message);
            }
            return imagePathList;
        }

        #region 事件定义
        /// <summary>
        /// 下载某一排课的课件集合
        /// </summary>
        public delegate void DownloadAllCoursewareEnd(DownloadAllCoursewareImageResult result);
        /// <summary>
        /// Set by the course download starter and invoked once per run by SetAllDownloadResult.
        /// </summary>
        private event DownloadAllCoursewareEnd _downloadAllCoursewareEndEvent;
        /// <summary>
        /// 下载某一课件
        /// </summary>
        public delegate void DownloadSingleCoursewareEnd(DownloadSingleCoursewareImageResult result);
        /// <summary>
        /// Set by the single download starter and invoked once per run by SetSingleDownloadResult.
        /// </summary>
        private event DownloadSingleCoursewareEnd _downloadSingleCoursewareEndEvent;

        /// <summary>
        /// A parameterless delegate type that the lambdas passed to Control.Invoke are converted
        /// to.
        /// </summary>
        private delegate void ProgressRefresh();
        #endregion

    }
}
#endregion
