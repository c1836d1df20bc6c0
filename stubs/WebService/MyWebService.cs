// Stand-in for the remote SOAP service MyWebService.asmx (namespace http://tempuri.org/) that the program's proxy
// LanriLor.WebReference.MyWebService calls: every method and parameter name is the proxy's; the data classes are the
// client's own (src/WebReference/DataTypes.cs compiled in). Each method reads or changes the Store (state.json).
// This part: the answer plumbing (version gate, errors, no null arrays) and the reference tables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Services;
using LanriLor.WebReference;

namespace LanriLor.Stubs.WebService
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public partial class MyWebService : System.Web.Services.WebService
    {
        public const string OldVersionPrompt = "您使用的是旧版程序，请下载新版程序！";

        /// <summary>A refused request: the answer carries IsSuccess = false and this message as ErrorPrompt.</summary>
        private class Refusal : Exception
        {
            public Refusal(string prompt) : base(prompt)
            {
            }
        }

        private static void Refuse(string prompt)
        {
            throw new Refusal(prompt);
        }

        /// <summary>Answers a read: version gate, then the work; a Refusal becomes IsSuccess = false.</summary>
        private static T Read<T>(int version, Func<State, T> work) where T : Result, new()
        {
            return Run(version, () => Store.Read(work));
        }

        /// <summary>Answers a change: as Read, and the state file is written after the work.</summary>
        private static T Change<T>(int version, Func<State, T> work) where T : Result, new()
        {
            return Run(version, () => Store.Change(work));
        }

        private static T Run<T>(int version, Func<T> work) where T : Result, new()
        {
            T result;
            if (Service.IsOld(version))
            {
                result = new T();
                result.IsCurrentVersion = false;
                result.IsSuccess = false;
                result.ErrorPrompt = OldVersionPrompt;
            }
            else
            {
                try
                {
                    result = work() ?? new T();
                    result.IsSuccess = true;
                }
                catch (Refusal refusal)
                {
                    result = new T();
                    result.IsSuccess = false;
                    result.ErrorPrompt = refusal.Message;
                }
                result.IsCurrentVersion = true;
            }
            return NoNullArrays(result);
        }

        /// <summary>Callers read .Length on every array: null arrays in the answer graph become empty ones.</summary>
        private static T NoNullArrays<T>(T value)
        {
            Fill(value, 0);
            return value;
        }

        private static void Fill(object value, int depth)
        {
            if (value == null || depth > 8)
                return;
            Type type = value.GetType();
            if (type.IsArray)
            {
                foreach (object item in (IEnumerable)value)
                    Fill(item, depth + 1);
                return;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.Namespace == null || !type.Namespace.StartsWith("LanriLor"))
                return;
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                object child = property.GetValue(value, null);
                if (child == null && property.PropertyType.IsArray && property.CanWrite)
                    property.SetValue(value, Array.CreateInstance(property.PropertyType.GetElementType(), 0), null);
                else
                    Fill(child, depth + 1);
            }
        }

        // ---- reference tables ----

        [WebMethod]
        public bool IsOldVersion(int version)
        {
            return Service.IsOld(version);
        }

        [WebMethod]
        public HelpTxtResult GetHelpTxt(int version)
        {
            return Read(version, s => new HelpTxtResult { HelpTxt = s.HelpTxt });
        }

        [WebMethod]
        public MultGradeResult GetGradeList(int version)
        {
            return Read(version, s => new MultGradeResult
            {
                GradeList = s.Grades.Select(g => new Grade { GradeId = g.GradeId, Name = g.Name, Level = g.Level, ParentId = g.ParentId }).ToArray()
            });
        }

        /// <summary>Courses taught in a grade; for a school stage (Level 1), those of its grades.</summary>
        [WebMethod]
        public Course[] GetCourseListByGradeId(int gradeId)
        {
            return Store.Read(s =>
            {
                HashSet<int> grades = new HashSet<int>(s.Grades.Where(g => g.GradeId == gradeId || g.ParentId == gradeId).Select(g => g.GradeId));
                return s.Courses.Where(c => c.GradeIds.Any(grades.Contains)).Select(ToCourse).ToArray();
            });
        }

        [WebMethod]
        public MultCourseResult GetCourseList(int version)
        {
            return Read(version, s => new MultCourseResult { CourseList = s.Courses.Select(ToCourse).ToArray() });
        }

        [WebMethod]
        public MultProvincesResult GetProvincesList(int version)
        {
            return Read(version, s => new MultProvincesResult
            {
                ProvincesList = s.Provinces.Select(p => new Provinces { ProvincesId = p.Id, Name = p.Name }).ToArray()
            });
        }

        [WebMethod]
        public MultCityResult GetCityListByProvincesId(int version, int provincesId)
        {
            return Read(version, s => new MultCityResult
            {
                CityList = s.Cities.Where(c => c.ParentId == provincesId).Select(c => new City { CityId = c.Id, Name = c.Name }).ToArray()
            });
        }

        [WebMethod]
        public MultDistrictResult GetDistrictListByCityId(int version, int cityId)
        {
            return Read(version, s => new MultDistrictResult
            {
                DistrictList = s.Districts.Where(d => d.ParentId == cityId).Select(d => new District { DistrictId = d.Id, Name = d.Name }).ToArray()
            });
        }

        [WebMethod]
        public MultSchoolResult GetSchoolList(int version)
        {
            return Read(version, s => new MultSchoolResult
            {
                SchoolList = s.Schools.Select(x => new School { SchoolId = x.Id, Name = x.Name }).ToArray()
            });
        }

        [WebMethod]
        public MultTeachIdentityResult GetTeachIdentityList(int version)
        {
            return Read(version, s => new MultTeachIdentityResult
            {
                TeachIdentityList = s.TeachIdentities.Select(x => new TeachIdentity { Id = x.Id, Name = x.Name }).ToArray()
            });
        }

        [WebMethod]
        public MultProfessionalTitlesResult GetProfessionalTitlesList(int version)
        {
            return Read(version, s => new MultProfessionalTitlesResult
            {
                ProfessionalTitlesList = s.ProfessionalTitles.Select(x => new ProfessionalTitles { ProfessionalTitlesId = x.Id, Name = x.Name }).ToArray()
            });
        }

        [WebMethod]
        public TeachingLanguage[] GetTeachingLanguageList()
        {
            return Store.Read(s => s.TeachingLanguages.Select(x => new TeachingLanguage { TeachingLanguageId = x.Id, Name = x.Name }).ToArray());
        }

        /// <summary>Spelled so by the client (FrmCourse); GetCourseNatureList answers the same.</summary>
        [WebMethod]
        public CourseNature[] GetCoureNatureList()
        {
            return Store.Read(s => s.CourseNatures.Select(x => new CourseNature { CourseNatureId = x.Id, Name = x.Name }).ToArray());
        }

        private static Course ToCourse(CourseRow c)
        {
            return new Course { CourseId = c.CourseId, Name = c.Name };
        }
    }
}
