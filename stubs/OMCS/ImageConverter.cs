// Stand-in for OMCS.Engine.WhiteBoard.ImageConverterFactory / IImageConverter (the OMCS SDK's courseware page
// converter): UtilLectureFile turns a teacher's Word or PowerPoint file into page images with it. It hands on
// to LibreOffice (soffice --headless --convert-to pdf) and poppler (pdfinfo, pdftoppm), Debian packages
// libreoffice-writer / libreoffice-impress / libreoffice-calc and poppler-utils, and reports each page as it
// is written through ProgressChanged(page index from 0, page count).
// Page files, as UtilLectureFile reads them back: .ppt/.pptx give "<dir>/<name><ext>_001.jpg", ...; every
// other kind gives "<dir>/<name>_001.png", ... . Backslashes in the paths are taken as folder separators, as
// Mono's IO does under MONO_IOMAP=all.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using ESBasic;

namespace OMCS.Engine.WhiteBoard
{
    public interface IImageConverter
    {
        /// <summary>Raised after each page image is written: (page index from 0, page count).</summary>
        event CbGeneric<int, int> ProgressChanged;

        /// <summary>Writes one image per page of sourceFile into outputDir.</summary>
        void ConvertToImage(string sourceFile, string outputDir);
    }

    public class ImageConverterFactory
    {
        /// <summary>A converter for files with the given extension (lower case, with the dot, e.g. ".pptx").</summary>
        public IImageConverter CreateImageConverter(string extension)
        {
            bool slides = extension == ".ppt" || extension == ".pptx";
            return new OfficeImageConverter(slides);
        }
    }

    /// <summary>Office file → PDF (LibreOffice) → page images (pdftoppm).</summary>
    internal class OfficeImageConverter : IImageConverter
    {
        /// <summary>The length in pixels of a page image's longer side (a 16:9 slide gives 1280 x 720).</summary>
        private const int LongSide = 1280;

        private readonly bool _slides;

        public OfficeImageConverter(bool slides)
        {
            _slides = slides;
        }

        public event CbGeneric<int, int> ProgressChanged;

        public void ConvertToImage(string sourceFile, string outputDir)
        {
            sourceFile = LocalPath(sourceFile);
            outputDir = LocalPath(outputDir);
            if (!File.Exists(sourceFile))
            {
                throw new FileNotFoundException("The courseware file does not exist.", sourceFile);
            }
            Directory.CreateDirectory(outputDir);

            string work = Path.Combine(Path.GetTempPath(), "omcs-convert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            try
            {
                // A private LibreOffice profile, so a running LibreOffice of the user does not take the job.
                string profile = new Uri(Path.Combine(work, "profile")).AbsoluteUri;
                Run("soffice", "-env:UserInstallation=" + Quote(profile) + " --headless --norestore --convert-to pdf --outdir "
                    + Quote(work) + " " + Quote(sourceFile), 300000);
                string pdf = Path.Combine(work, Path.GetFileNameWithoutExtension(sourceFile) + ".pdf");
                if (!File.Exists(pdf))
                {
                    throw new InvalidOperationException("LibreOffice made no PDF of " + sourceFile + ".");
                }

                int pageCount = PageCount(pdf);
                string name = Path.GetFileNameWithoutExtension(sourceFile) + (_slides ? Path.GetExtension(sourceFile).ToLower() : string.Empty);
                string format = _slides ? "jpeg" : "png";
                string extension = _slides ? ".jpg" : ".png";
                for (int page = 1; page <= pageCount; page++)
                {
                    // -singlefile writes exactly "<root>.png" / "<root>.jpg" for the one page asked for.
                    string root = Path.Combine(outputDir, name + "_" + page.ToString().PadLeft(3, '0'));
                    Run("pdftoppm", "-" + format + " -scale-to " + LongSide + " -f " + page + " -l " + page + " -singlefile "
                        + Quote(pdf) + " " + Quote(root), 120000);
                    if (!File.Exists(root + extension))
                    {
                        throw new InvalidOperationException("pdftoppm wrote no image for page " + page + ".");
                    }
                    CbGeneric<int, int> handler = this.ProgressChanged;
                    if (handler != null)
                    {
                        handler(page - 1, pageCount);
                    }
                }
            }
            finally
            {
                try
                {
                    Directory.Delete(work, true);
                }
                catch (IOException)
                {
                }
            }
        }

        private static int PageCount(string pdf)
        {
            string info = Run("pdfinfo", Quote(pdf), 60000);
            Match match = Regex.Match(info, @"^Pages:\s+(\d+)", RegexOptions.Multiline);
            if (!match.Success)
            {
                throw new InvalidOperationException("pdfinfo gave no page count for " + pdf + ".");
            }
            return int.Parse(match.Groups[1].Value);
        }

        /// <summary>Runs a tool to its end and returns what it printed; throws if it fails or takes too long.</summary>
        private static string Run(string fileName, string arguments, int timeoutMs)
        {
            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.CreateNoWindow = true;
            using (Process process = Process.Start(info))
            {
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                if (!process.WaitForExit(timeoutMs))
                {
                    process.Kill();
                    throw new TimeoutException(fileName + " did not finish in time.");
                }
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(fileName + " failed (" + process.ExitCode + "): " + error.Result);
                }
                return output;
            }
        }

        private static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        private static string Quote(string argument)
        {
            return "\"" + argument.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
