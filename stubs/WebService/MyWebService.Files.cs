// Stand-in for the remote SOAP service MyWebService.asmx: uploaded files and courseware. An upload folder is named
// "{CreateTime:yyyy-MM-dd} {UploadTempFileId}" (GetUploadFileId) and lives under uploads/ in the data folder;
// AddCourseware moves its pages to courseware/{id}/{id}_{nnn}.png, the names every download builds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Services;
using LanriLor.WebReference;

namespace LanriLor.Stubs.WebService
{
    public partial class MyWebService
    {
        [WebMethod]
        public UploadTimeFileResult GetUploadFileId(int version)
        {
            return Change(version, s =>
            {
                UploadRow upload = new UploadRow { UploadTempFileId = s.NewId(), CreateTime = DateTime.Now };
                s.Uploads.Add(upload);
                Directory.CreateDirectory(Store.UploadFolder(FolderKey(upload)));
                return new UploadTimeFileResult { UploadTempFile = new UploadTempFile { UploadTempFileId = upload.UploadTempFileId, CreateTime = upload.CreateTime } };
            });
        }

        [WebMethod]
        public Result UploadFile(int version, string folder, string fileName, byte[] data)
        {
            return Change(version, s =>
            {
                string dir = NeedUploadFolder(s, folder);
                string name = Path.GetFileName((fileName ?? string.Empty).Replace('\\', '/'));
                if (name.Length == 0 || name == "." || name == "..")
                    Refuse("文件名不能为空！");
                File.WriteAllBytes(Path.Combine(dir, name), data ?? new byte[0]);
                return new Result();
            });
        }

        /// <summary>
        /// The courseware's id is its upload id (folder "{date} {id}"); its pages are the folder's files named
        /// *_nnn.png / *_nnn.jpg, stored in page order as courseware/{id}/{id}_{nnn}.png.
        /// </summary>
        [WebMethod]
        public Result AddCourseware(int version, int teacherCourseId, Courseware courseware)
        {
            return Change(version, s =>
            {
                TeacherCourseRow course = NeedTeacherCourse(s, teacherCourseId);
                if (courseware == null)
                    Refuse("没有课件资料！");
                if (s.Coursewares.Any(c => c.CoursewareId == courseware.CoursewareId))
                    Refuse("该课件已添加！");
                AddUploadedCourseware(s, course, courseware);
                return new Result();
            });
        }

        /// <summary>
        /// The course's courseware becomes the list: unknown ids are added from their upload folders (as
        /// AddCourseware), known ones take the new name and content, the others are deleted.
        /// </summary>
        [WebMethod]
        public Result UpdateCourseware(int version, int teacherCourseId, Courseware[] coursewareList)
        {
            return Change(version, s =>
            {
                TeacherCourseRow course = NeedTeacherCourse(s, teacherCourseId);
                SetCoursewares(s, course, coursewareList);
                return new Result();
            });
        }

        [WebMethod]
        public Result DeleteCourseware(int version, int coursewareId)
        {
            return Change(version, s =>
            {
                CoursewareRow c = s.Coursewares.FirstOrDefault(x => x.CoursewareId == coursewareId);
                if (c == null)
                    Refuse("没有编号为 " + coursewareId + " 的课件！");
                s.Coursewares.Remove(c);
                DeleteStoredFolder(c.ImagePath);
                return new Result();
            });
        }

        /// <summary>The videos of a course (files under the website root).</summary>
        [WebMethod]
        public MultCourseVideoResult GetVideoListByCourseId(int version, int teacherCourseId)
        {
            return Read(version, s => new MultCourseVideoResult
            {
                VideoList = s.Videos.Where(v => v.TeacherCourseId == NeedTeacherCourse(s, teacherCourseId).TeacherCourseId)
                    .Select(v => new CourseVideo { CourseVideoId = v.CourseVideoId, TeacherCourseId = v.TeacherCourseId, Name = v.Name, VideoPath = v.VideoPath }).ToArray()
            });
        }

        [WebMethod]
        public MultCoursewareResult GetCoursewareListByTeacherCourseId(int version, int teacherCourseId)
        {
            return Read(version, s => new MultCoursewareResult
            {
                TeacherCourseId = NeedTeacherCourse(s, teacherCourseId).TeacherCourseId,
                CoursewareList = CoursewaresOf(s, teacherCourseId)
            });
        }

        [WebMethod]
        public CoursewareResult GetCoursewareById(int version, int coursewareId)
        {
            return Read(version, s =>
            {
                CoursewareRow c = s.Coursewares.FirstOrDefault(x => x.CoursewareId == coursewareId);
                if (c == null)
                    Refuse("没有编号为 " + coursewareId + " 的课件！");
                return new CoursewareResult { Courseware = ToCourseware(c) };
            });
        }

        /// <summary>
        /// Courseware of a website course (an interactive course of the site, id webSiteId) for one teacher: kept on
        /// the teacher's own course record for it, made on first use; its id is answered as TeacherCourseId.
        /// </summary>
        [WebMethod]
        public MultCoursewareResult GetCoursewareByWebSiteId(int version, int userId, int webSiteId)
        {
            return Change(version, s =>
            {
                UserRow teacher = NeedUser(s, userId, Role.Teacher);
                TeacherCourseRow course = s.TeacherCourses.FirstOrDefault(c => c.TeacherId == teacher.UserId && c.IsWebSite && c.WebSiteId == webSiteId);
                if (course == null)
                {
                    course = new TeacherCourseRow
                    {
                        TeacherCourseId = s.NewId(), TeacherId = teacher.UserId, IsWebSite = true, WebSiteId = webSiteId,
                        Name = "互动课 " + webSiteId, CourseImagePath = s.DefaultCourseImagePath, IsOpen = true
                    };
                    s.TeacherCourses.Add(course);
                }
                return new MultCoursewareResult { TeacherCourseId = course.TeacherCourseId, CoursewareList = CoursewaresOf(s, course.TeacherCourseId) };
            });
        }

        // ---- helpers ----

        /// <summary>Checks every entry first, then adds the new ones, renames the known ones and deletes the rest.</summary>
        private static void SetCoursewares(State s, TeacherCourseRow course, Courseware[] coursewareList)
        {
            Courseware[] list = (coursewareList ?? new Courseware[0]).Where(c => c != null).ToArray();
            foreach (Courseware c in list)
            {
                CoursewareRow known = s.Coursewares.FirstOrDefault(x => x.CoursewareId == c.CoursewareId);
                if (known != null && known.TeacherCourseId != course.TeacherCourseId)
                    Refuse("课件 " + c.CoursewareId + " 属于别的课程！");
                if (known == null && !s.Uploads.Any(u => u.UploadTempFileId == c.CoursewareId))
                    Refuse("没有编号为 " + c.CoursewareId + " 的上传文件！");
            }
            HashSet<int> keep = new HashSet<int>(list.Select(c => c.CoursewareId));
            foreach (CoursewareRow gone in s.Coursewares.Where(x => x.TeacherCourseId == course.TeacherCourseId && !keep.Contains(x.CoursewareId)).ToList())
            {
                s.Coursewares.Remove(gone);
                DeleteStoredFolder(gone.ImagePath);
            }
            foreach (Courseware c in list)
            {
                CoursewareRow known = s.Coursewares.FirstOrDefault(x => x.CoursewareId == c.CoursewareId);
                if (known == null)
                {
                    AddUploadedCourseware(s, course, c);
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(c.Name))
                        known.Name = c.Name.Trim();
                    known.Content = c.Content;
                }
            }
        }

        /// <summary>
        /// Stores the pages of the upload folder of courseware.CoursewareId (files *_nnn.png|jpg, in page order) as
        /// courseware/{id}/{id}_{nnn}.png and adds the courseware to the course.
        /// </summary>
        private static CoursewareRow AddUploadedCourseware(State s, TeacherCourseRow course, Courseware courseware)
        {
            UploadRow upload = s.Uploads.FirstOrDefault(u => u.UploadTempFileId == courseware.CoursewareId);
            if (upload == null)
                Refuse("没有编号为 " + courseware.CoursewareId + " 的上传文件！");
            string dir = Store.UploadFolder(FolderKey(upload));
            Regex page = new Regex(@"_(\d{3})\.(png|jpg|jpeg)$", RegexOptions.IgnoreCase);
            List<string> pages = (Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0])
                .Where(f => page.IsMatch(Path.GetFileName(f)))
                .OrderBy(f => int.Parse(page.Match(Path.GetFileName(f)).Groups[1].Value)).ToList();
            if (pages.Count == 0)
                Refuse("没有上传课件页面！");
            int id = courseware.CoursewareId;
            string imagePath = "courseware/" + id + "/";
            for (int i = 0; i < pages.Count; i++)
                Service.WriteFile(imagePath + id + "_" + (i + 1).ToString().PadLeft(3, '0') + ".png", File.ReadAllBytes(pages[i]));
            Directory.Delete(dir, true);
            CoursewareRow row = new CoursewareRow
            {
                CoursewareId = id, TeacherCourseId = course.TeacherCourseId, TeacherId = course.TeacherId, WebSiteId = course.WebSiteId,
                Name = string.IsNullOrWhiteSpace(courseware.Name) ? id.ToString() : courseware.Name.Trim(),
                Content = courseware.Content, PageCount = pages.Count, UploadTime = upload.CreateTime, ImagePath = imagePath
            };
            s.Coursewares.Add(row);
            return row;
        }

        private static void DeleteStoredFolder(string relativePath)
        {
            string dir = string.IsNullOrEmpty(relativePath) ? null : Store.MapPath(relativePath.TrimEnd('/'));
            if (dir != null && Directory.Exists(dir) && dir != Store.DataDir)
                Directory.Delete(dir, true);
        }

        private static string FolderKey(UploadRow upload)
        {
            return upload.CreateTime.ToString("yyyy-MM-dd") + " " + upload.UploadTempFileId;
        }

        /// <summary>The folder of an upload key that GetUploadFileId gave out, or a refusal.</summary>
        private static string NeedUploadFolder(State s, string folder)
        {
            string key = (folder ?? string.Empty).Trim();
            if (!s.Uploads.Any(u => FolderKey(u) == key))
                Refuse("上传文件夹 " + key + " 不存在！");
            string dir = Store.UploadFolder(key);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The file in an upload folder whose key(name) equals expected, or null.</summary>
        private static string FindUploadedFile(State s, string folder, Func<string, string> key, string expected)
        {
            string dir = NeedUploadFolder(s, folder);
            return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(key(Path.GetFileName(f)), expected, StringComparison.OrdinalIgnoreCase));
        }

        private static Courseware[] CoursewaresOf(State s, int teacherCourseId)
        {
            return s.Coursewares.Where(c => c.TeacherCourseId == teacherCourseId).OrderBy(c => c.UploadTime).Select(ToCourseware).ToArray();
        }

        private static Courseware ToCourseware(CoursewareRow c)
        {
            return new Courseware
            {
                CoursewareId = c.CoursewareId, TeacherCourseId = c.TeacherCourseId, Name = c.Name, Content = c.Content,
                PageCount = c.PageCount, UploadTime = c.UploadTime, ImagePath = c.ImagePath
            };
        }
    }
}
