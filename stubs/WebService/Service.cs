// Stand-in for the remote web service's business rules that are not tied to one SOAP type: version gate, stored
// file naming and the image upload handler's work.
using System;
using System.IO;
using System.Linq;

namespace LanriLor.Stubs.WebService
{
    public static class Service
    {
        /// <summary>The client build this stand-in serves is version 0; any other number is an old client.</summary>
        public static bool IsOld(int version)
        {
            return version != 0;
        }

        /// <summary>Writes data to the website path (relative to the data folder) and returns that path.</summary>
        public static string WriteFile(string relativePath, byte[] data)
        {
            string file = Store.MapPath(relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, data);
            return relativePath;
        }

        private static string ImageExtension(string fileName)
        {
            string ext = Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant();
            return ext.Length > 1 && ext.Length <= 5 ? ext : ".png";
        }

        /// <summary>Work of ImageUpload.ashx; false when the target does not exist.</summary>
        public static bool StoreUploadedImage(int idType, int id, string fileName, byte[] data, out int newId)
        {
            int createdId = 0;
            string ext = ImageExtension(fileName);
            bool ok = Store.Change(state =>
            {
                string stamp = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                switch (idType)
                {
                    case 0:
                    case 1:
                        {
                            UserRow user = state.User(id);
                            if (user == null)
                                return false;
                            user.HeadImagePath = WriteFile("images/head/" + id + "_" + stamp + ext, data);
                            return true;
                        }
                    case 2:
                        {
                            TeacherCourseRow course = state.TeacherCourse(id);
                            if (course == null)
                                return false;
                            course.CourseImagePath = WriteFile("images/course/" + id + "_" + stamp + ext, data);
                            return true;
                        }
                    case 3:
                        {
                            HomeworkRow homework = state.Homeworks.FirstOrDefault(h => h.HomeworkId == id);
                            if (homework == null)
                                return false;
                            WriteFile("homework/" + id + "/image" + ext, data);
                            return true;
                        }
                    case 4:
                        {
                            UserRow teacher = state.User(id);
                            if (teacher == null || teacher.Role != Role.Teacher)
                                return false;
                            CertificateRow certificate = new CertificateRow();
                            certificate.TeacherCertificatesId = state.NewId();
                            certificate.Name = Path.GetFileNameWithoutExtension(fileName);
                            certificate.ImagePath = WriteFile("images/certificate/" + certificate.TeacherCertificatesId + "_" + stamp + ext, data);
                            teacher.Certificates.Add(certificate);
                            createdId = certificate.TeacherCertificatesId;
                            return true;
                        }
                    case 5:
                        {
                            CertificateRow certificate = state.Users.SelectMany(u => u.Certificates).FirstOrDefault(c => c.TeacherCertificatesId == id);
                            if (certificate == null)
                                return false;
                            certificate.ImagePath = WriteFile("images/certificate/" + id + "_" + stamp + ext, data);
                            return true;
                        }
                    default:
                        return false;
                }
            });
            newId = createdId;
            return ok;
        }
    }
}
