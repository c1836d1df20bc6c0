using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LanriLor.Utility;
using LanriLor.WebReference;
using Xunit;

namespace LanriLor.Tests
{
    /// <summary>
    /// Rules the jobs rest on: the version and failure gate of every web answer, the camera and
    /// quality settings in Config.ini, and the byte-length limit of the profile text boxes.
    /// </summary>
    public class UtilityTests
    {
        [Fact]
        public void CheckPutsTheOldVersionPromptBeforeAFailure()
        {
            Model.WebRequest request = new Model.WebRequest();
            Assert.False(WebUtility.Check(request, false, false, "服务器错误"));
            Assert.Equal(PubUtility.OldVersionPrompt, request.ErrorPrompt);

            request = new Model.WebRequest();
            Assert.False(WebUtility.Check(request, false, true, "服务器错误"));
            Assert.Equal("服务器错误", request.ErrorPrompt);

            request = new Model.WebRequest();
            Assert.True(WebUtility.Check(request, true, true, "服务器错误"));
            Assert.Null(request.ErrorPrompt);
        }

        [Fact]
        public void ConfigDataRoundTripsThroughConfigIni()
        {
            string path = Path.Combine(Application.StartupPath, "Config.ini");
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                ConfigUtility.ConfigData data = ConfigUtility.ReadConfigData();
                data.HeadCameras = "Virtual Camera";
                data.DeskCameras = string.Empty;
                data.VideoQuality = VideoQuality.VeryHighFluent;
                data.DisplayLeft = true;
                data.DisplayRight = false;
                data.DisplayButtom = true;
                ConfigUtility.WriteConfigData(data);

                ConfigUtility.ConfigData read = ConfigUtility.ReadConfigData();
                Assert.Equal("Virtual Camera", read.HeadCameras);
                Assert.Equal("NotSet", read.DeskCameras);
                Assert.Equal(VideoQuality.VeryHighFluent, read.VideoQuality);
                Assert.True(read.DisplayLeft);
                Assert.False(read.DisplayRight);
                Assert.True(read.DisplayButtom);

                // A quality outside 0..4 written by hand falls back to the default.
                new IniFile(path).WriteInt("CamerasSet", "VideoQuality", 9);
                Assert.Equal(VideoQuality.High, ConfigUtility.ReadConfigData().VideoQuality);
            }
            finally
            {
                if (saved == null)
                    File.Delete(path);
                else
                    File.WriteAllText(path, saved);
            }
        }

        [Fact]
        public void LengthLimitCountsBytesAndUndoesTheLastKeystroke()
        {
            using (TextBox box = new TextBox())
            {
                box.MaxLength = 7;
                ControlUtility.SetLengthLimit(box);
                box.AppendText("中文a");
                Assert.Equal("中文a", box.Text);

                box.AppendText("b");
                Assert.Equal("中文a", box.Text);

                // a paste (Ctrl+V) keeps as much of the pasted text as fits
                box.Text = string.Empty;
                MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
                keyDown.Invoke(box, new object[] { new KeyEventArgs(Keys.Control | Keys.V) });
                box.SelectedText = "中文ab";
                Assert.Equal("中文a", box.Text);
                // the next key ends the paste; the mark is shared by every limited box of the program
                keyDown.Invoke(box, new object[] { new KeyEventArgs(Keys.End) });
            }
        }
    }
}
