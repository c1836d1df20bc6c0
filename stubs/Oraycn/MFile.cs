// Stand-in for Oraycn.MFile (the Oraycn video-file SDK): the screen recorder and the video recorder write
// their .mp4 with VideoFileMaker (video + audio) or SilenceVideoFileMaker (video only). It hands the frames to
// Debian's ffmpeg over a pipe (raw BGR frames, numbered at the given frame rate) and keeps the PCM audio in a
// temporary WAV file; Close muxes both into the asked file (H.264 or MPEG-4 video, AAC audio), a real playable
// video. Backslashes in the path are taken as folder separators, as Mono's IO does under MONO_IOMAP=all.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Oraycn.MFile
{
    public static class GlobalUtil
    {
        /// <summary>The SDK's licence call. The stand-in needs no licence; the user is only kept.</summary>
        public static void SetAuthorizedUser(string userId, string password)
        {
            AuthorizedUser = userId;
        }

        internal static string AuthorizedUser { get; private set; }
    }

    public enum VideoCodecType
    {
        H264 = 0,
        MPEG4 = 1
    }

    public enum AudioCodecType
    {
        AAC = 0
    }

    /// <summary>
    /// The picture quality. The value is taken as a constant rate factor from 0 (best) to 51 (worst); the
    /// screen recorder passes (VideoQuality)25.
    /// </summary>
    public enum VideoQuality
    {
        Normal = 23
    }

    /// <summary>Writes a video without sound.</summary>
    public class SilenceVideoFileMaker : IDisposable
    {
        private readonly object _sync = new object();
        private Process _encoder;
        private StringBuilder _encoderErrors;
        private Stream _video;
        private string _path;
        private string _videoPath;
        private Size _size;
        private byte[] _row;
        private byte[] _frame;
        private int _fps;
        private Stopwatch _clock;
        private double _recordedMs;
        private long _framesWritten;
        private double _lastFrameMs;

        public SilenceVideoFileMaker()
        {
            this.AutoDisposeVideoFrame = true;
        }

        /// <summary>Whether AddVideoFrame disposes each frame once it is written (default true).</summary>
        public bool AutoDisposeVideoFrame { get; set; }

        /// <summary>The file being written, with the platform's folder separators.</summary>
        public string FilePath
        {
            get { return _path; }
        }

        /// <summary>Starts a video of width x height at fps into path (an existing file is replaced).</summary>
        public void Initialize(string path, VideoCodecType codec, int width, int height, int fps, VideoQuality quality)
        {
            this.Open(path, codec, width, height, fps, quality, false);
        }

        /// <summary>Adds the next frame (scaled if its size differs). Frames after Close are ignored.</summary>
        public void AddVideoFrame(Bitmap frame)
        {
            try
            {
                lock (_sync)
                {
                    if (_video == null)
                    {
                        return;
                    }
                    this.WriteFrame(frame);
                }
            }
            finally
            {
                if (this.AutoDisposeVideoFrame)
                {
                    frame.Dispose();
                }
            }
        }

        /// <summary>Ends the file. waitFinish is the SDK's choice to wait for the encoder; the stand-in always waits.</summary>
        public void Close(bool waitFinish)
        {
            lock (_sync)
            {
                if (_encoder == null)
                {
                    return;
                }
                _video.Close();
                _video = null;
                _encoder.WaitForExit();
                int exitCode = _encoder.ExitCode;
                string error;
                lock (_encoderErrors)
                {
                    error = _encoderErrors.ToString();
                }
                _encoder.Dispose();
                _encoder = null;
                if (exitCode != 0)
                {
                    throw new InvalidOperationException("ffmpeg failed (" + exitCode + "): " + error);
                }
                this.Finish(_videoPath, _path);
            }
        }

        public void Dispose()
        {
            lock (_sync)
            {
                if (_encoder != null)
                {
                    try
                    {
                        _video.Close();
                        _encoder.WaitForExit();
                    }
                    catch (IOException)
                    {
                    }
                    _encoder.Dispose();
                    _encoder = null;
                    _video = null;
                }
            }
        }

        /// <summary>Called once the video stream is complete in videoPath: makes the file at path.</summary>
        protected virtual void Finish(string videoPath, string path)
        {
        }

        internal void Open(string path, VideoCodecType codec, int width, int height, int fps, VideoQuality quality, bool separateVideo)
        {
            lock (_sync)
            {
                if (_encoder != null)
                {
                    throw new InvalidOperationException("The maker is already initialized.");
                }
                _path = LocalPath(path);
                _videoPath = separateVideo ? _path + ".video" + Path.GetExtension(_path) : _path;
                _size = new Size(width, height);
                _fps = Math.Max(1, fps);
                _clock = null;
                _recordedMs = 0;
                _framesWritten = 0;
                _lastFrameMs = 0;
                _row = new byte[width * 3];
                _frame = new byte[width * 3 * height];
                string directory = Path.GetDirectoryName(Path.GetFullPath(_path));
                Directory.CreateDirectory(directory);

                int crf = Math.Max(0, Math.Min(51, (int)quality));
                string encoder = codec == VideoCodecType.H264
                    ? "-c:v libx264 -preset veryfast -crf " + crf
                    : "-c:v mpeg4 -q:v " + Math.Max(2, Math.Min(31, crf / 2));
                string arguments = "-hide_banner -loglevel error -y -f rawvideo -pix_fmt bgr24 -s " + width + "x" + height
                    + " -framerate " + Math.Max(1, fps) + " -i - " + encoder
                    + " -pix_fmt yuv420p -vf pad=ceil(iw/2)*2:ceil(ih/2)*2 -movflags +faststart " + Quote(_videoPath);
                ProcessStartInfo info = new ProcessStartInfo("ffmpeg", arguments);
                info.UseShellExecute = false;
                info.RedirectStandardInput = true;
                info.RedirectStandardError = true;
                info.CreateNoWindow = true;
                StringBuilder errors = new StringBuilder();
                _encoderErrors = errors;
                _encoder = new Process();
                _encoder.StartInfo = info;
                _encoder.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e)
                {
                    lock (errors)
                    {
                        errors.AppendLine(e.Data);
                    }
                };
                _encoder.Start();
                _encoder.BeginErrorReadLine();
                _video = _encoder.StandardInput.BaseStream;
            }
        }

        internal static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        internal static string Quote(string argument)
        {
            return "\"" + argument.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        internal static void RunFfmpeg(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("ffmpeg", "-nostdin -hide_banner -loglevel error -y " + arguments);
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            info.CreateNoWindow = true;
            using (Process process = Process.Start(info))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("ffmpeg failed (" + process.ExitCode + "): " + error);
                }
            }
        }

        private void WriteFrame(Bitmap frame)
        {
            Bitmap source = frame;
            if (frame.Size != _size || frame.PixelFormat != PixelFormat.Format24bppRgb)
            {
                source = new Bitmap(_size.Width, _size.Height, PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(source))
                {
                    g.DrawImage(frame, new Rectangle(Point.Empty, _size));
                }
            }
            try
            {
                BitmapData data = source.LockBits(new Rectangle(Point.Empty, _size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                try
                {
                    for (int y = 0; y < _size.Height; y++)
                    {
                        Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), _row, 0, _row.Length);
                        Buffer.BlockCopy(_row, 0, _frame, y * _row.Length, _row.Length);
                    }
                }
                finally
                {
                    source.UnlockBits(data);
                }
                // ffmpeg numbers the frames at _fps, but the capturer delivers them as fast as it can
                // copy the screen: each frame is repeated until the file's time reaches the time
                // recorded. A gap of more than a second is a pause (no frames arrive) and counts as one frame.
                if (_clock == null)
                {
                    _clock = Stopwatch.StartNew();
                }
                else
                {
                    double now = _clock.Elapsed.TotalMilliseconds;
                    _recordedMs += now - _lastFrameMs > 1000.0 ? 1000.0 / _fps : now - _lastFrameMs;
                    _lastFrameMs = now;
                }
                long due = Math.Max(_framesWritten + 1, (long)Math.Round(_recordedMs * _fps / 1000.0) + 1);
                for (; _framesWritten < due; _framesWritten++)
                {
                    _video.Write(_frame, 0, _frame.Length);
                }
            }
            finally
            {
                if (source != frame)
                {
                    source.Dispose();
                }
            }
        }
    }

    /// <summary>Writes a video with sound: 16-bit PCM chunks in the format given to Initialize, encoded as AAC.</summary>
    public class VideoFileMaker : SilenceVideoFileMaker
    {
        private readonly object _audioSync = new object();
        private FileStream _audio;
        private string _audioPath;
        private int _sampleRate;
        private int _channels;
        private long _audioBytes;

        /// <summary>
        /// Starts a video with sound into path. audioCodec is AAC; the PCM is 16-bit at sampleRate with
        /// channelCount channels; recordAudio false leaves the sound out.
        /// </summary>
        public void Initialize(string path, VideoCodecType videoCodec, int width, int height, int fps, VideoQuality quality,
            AudioCodecType audioCodec, int sampleRate, int channelCount, bool recordAudio)
        {
            this.Open(path, videoCodec, width, height, fps, quality, true);
            lock (_audioSync)
            {
                _sampleRate = sampleRate;
                _channels = channelCount;
                _audioBytes = 0;
                _audioPath = this.FilePath + ".audio.wav";
                _audio = recordAudio ? new FileStream(_audioPath, FileMode.Create, FileAccess.Write) : null;
                if (_audio != null)
                {
                    WriteWaveHeader(_audio, _sampleRate, _channels, 0);
                }
            }
        }

        /// <summary>Adds the next chunk of PCM. Chunks after Close are ignored.</summary>
        public void AddAudioFrame(byte[] pcm)
        {
            lock (_audioSync)
            {
                if (_audio == null)
                {
                    return;
                }
                _audio.Write(pcm, 0, pcm.Length);
                _audioBytes += pcm.Length;
            }
        }

        protected override void Finish(string videoPath, string path)
        {
            bool withAudio;
            lock (_audioSync)
            {
                withAudio = _audio != null && _audioBytes > 0;
                if (_audio != null)
                {
                    _audio.Seek(0, SeekOrigin.Begin);
                    WriteWaveHeader(_audio, _sampleRate, _channels, _audioBytes);
                    _audio.Close();
                    _audio = null;
                }
            }
            try
            {
                if (withAudio)
                {
                    RunFfmpeg("-i " + Quote(videoPath) + " -i " + Quote(_audioPath) + " -map 0:v:0 -map 1:a:0 -c:v copy -c:a aac -b:a 64k -shortest -movflags +faststart " + Quote(path));
                }
                else
                {
                    File.Copy(videoPath, path, true);
                }
            }
            finally
            {
                File.Delete(videoPath);
                if (_audioPath != null)
                {
                    File.Delete(_audioPath);
                }
            }
        }

        private static void WriteWaveHeader(Stream stream, int sampleRate, int channels, long dataBytes)
        {
            BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII, true);
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write((int)(36 + dataBytes));
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)channels);
            writer.Write(sampleRate);
            writer.Write(sampleRate * channels * 2);
            writer.Write((short)(channels * 2));
            writer.Write((short)16);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write((int)dataBytes);
            writer.Flush();
        }
    }
}
