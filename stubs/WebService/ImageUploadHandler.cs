// Stand-in for the remote site's /WebInteractive/ImageUpload.ashx?IdType=&Version=0&Id= (WebUtility.UploadImageToWeb,
// UploadImage, AddUploadImage): takes one multipart file (WebClient.UploadFile) and answers JSON
// {"IsCurrentVersion":..,"IsSuccess":..,"Id":..}. IdType (WebUtility.IdType): 0 teacher head image of user Id,
// 1 student head image of user Id, 2 image of teacher course Id, 3 homework image of homework Id,
// 4 new certificate of teacher Id (Id answers the new certificate's id), 5 new image of certificate Id.
using System;
using System.Web;
using Newtonsoft.Json;

namespace LanriLor.Stubs.WebService
{
    public class ImageUploadHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            int idType, version, id;
            int.TryParse(context.Request.QueryString["IdType"], out idType);
            int.TryParse(context.Request.QueryString["Version"], out version);
            int.TryParse(context.Request.QueryString["Id"], out id);
            bool isCurrentVersion = !Service.IsOld(version);
            int newId = 0;
            bool isSuccess = false;
            if (isCurrentVersion && context.Request.Files.Count > 0)
            {
                HttpPostedFile file = context.Request.Files[0];
                byte[] data = new byte[file.ContentLength];
                int read = 0;
                while (read < data.Length)
                {
                    int n = file.InputStream.Read(data, read, data.Length - read);
                    if (n <= 0)
                        break;
                    read += n;
                }
                isSuccess = Service.StoreUploadedImage(idType, id, file.FileName, data, out newId);
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(new { IsCurrentVersion = isCurrentVersion, IsSuccess = isSuccess, Id = newId }));
        }
    }
}
