// Stand-in for Oraycn.MCapture (the Oraycn capture SDK): the screen recorder, the photo/video recorders and
// the device test capture a camera, the desktop, a microphone and the sound card with it, and mix the two audio
// sources. There are no capture devices here: the camera gives generated frames at the asked size and rate, the
// desktop capturer copies the screen with Graphics.CopyFromScreen (works under Xvfb), and the microphone and
// sound card give 20 ms chunks of 16 kHz, 16-bit mono PCM (the microphone a quiet tone, the sound card silence).
// Capture runs on a thread of its own; events are raised there. An exception thrown by an ImageCaptured or
// AudioCaptured handler is passed to CaptureError.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using ESBasic;

namespace Oraycn.MCapture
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

    /// <summary>How the mixer treats the sound card's audio.</summary>
    public enum SoundcardMode4Mix
    {
        /// <summary>The sound card's audio is mixed with the microphone's.</summary>
        Combine = 0
    }

    public interface ICameraCapturer : IDisposable
    {
        /// <summary>A new frame; the handler owns the bitmap.</summary>
        event CbGeneric<Bitmap> ImageCaptured;

        event CbGeneric<Exception> CaptureError;

        void Start();

        /// <summary>Stops capturing; no frame is raised once it returns.</summary>
        void Stop();
    }

    public interface IDesktopCapturer
    {
        /// <summary>A new frame of the screen or region; the handler owns the bitmap.</summary>
        event CbGeneric<Bitmap> ImageCaptured;

        /// <summary>The size of the frames.</summary>
        Size VideoSize { get; }

        void Start();

        void Stop();
    }

    public interface IMicrophoneCapturer
    {
        /// <summary>20 ms of 16 kHz, 16-bit, mono PCM (640 bytes).</summary>
        event CbGeneric<byte[]> AudioCaptured;

        event CbGeneric<Exception> CaptureError;

        void Start();

        void Stop();
    }

    public interface ISoundcardCapturer
    {
        /// <summary>20 ms of PCM in the format SampleRate / ChannelCount, 16-bit.</summary>
        event CbGeneric<byte[]> AudioCaptured;

        event CbGeneric<Exception> CaptureError;

        int SampleRate { get; }

        int ChannelCount { get; }

        void Start();

        void Stop();
    }

    public interface IAudioMixter
    {
        /// <summary>20 ms of the two sources mixed, in the format SampleRate / ChannelCount, 16-bit.</summary>
        event CbGeneric<byte[]> AudioMixed;

        int SampleRate { get; }

        int ChannelCount { get; }
    }

    public static class CapturerFactory
    {
        /// <summary>A capturer of the camera at index (see OMCS.Tools.Camera) giving frames of videoSize at fps.</summary>
        public static ICameraCapturer CreateCameraCapturer(int index, Size videoSize, int fps)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException("index", "No camera at index " + index + ".");
            }
            return new VirtualCameraCapturer(videoSize, fps);
        }

        /// <summary>A capturer of the whole primary screen.</summary>
        public static IDesktopCapturer CreateDesktopCapturer(int fps, bool captureMouse)
        {
            return new DesktopCapturer(Screen.PrimaryScreen.Bounds, fps, captureMouse);
        }

        /// <summary>A capturer of one screen region (screen coordinates).</summary>
        public static IDesktopCapturer CreateDesktopCapturer(int fps, bool captureMouse, Rectangle region)
        {
            return new DesktopCapturer(region, fps, captureMouse);
        }

        /// <summary>A capturer of the microphone at index (see OMCS.Tools.SoundDevice).</summary>
        public static IMicrophoneCapturer CreateMicrophoneCapturer(int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException("index", "No microphone at index " + index + ".");
            }
            return new PcmCapturer(true);
        }

        /// <summary>A capturer of what the sound card plays.</summary>
        public static ISoundcardCapturer CreateSoundcardCapturer()
        {
            return new PcmCapturer(false);
        }

        /// <summary>A mixer of the microphone's and the sound card's audio (both must already exist).</summary>
        public static IAudioMixter CreateAudioMixter(IMicrophoneCapturer microphone, ISoundcardCapturer soundcard, SoundcardMode4Mix mode, bool soundcardOnly)
        {
            return new AudioMixter(microphone, soundcard);
        }
    }

    /// <summary>Runs a capture step on a thread of its own at a fixed period, catching up when late.</summary>
    internal abstract class CaptureLoop : IDisposable
    {
        private readonly object _sync = new object();
        private Thread _thread;
        private volatile bool _running;

        public event CbGeneric<Exception> CaptureError;

        protected abstract double PeriodMs { get; }

        /// <summary>One capture step (on the capture thread).</summary>
        protected abstract void Step(long index);

        public void Start()
        {
            lock (_sync)
            {
                if (_running)
                {
                    return;
                }
                _running = true;
                _thread = new Thread(this.Run);
                _thread.IsBackground = true;
                _thread.Name = this.GetType().Name;
                _thread.Start();
            }
        }

        public void Stop()
        {
            Thread thread;
            lock (_sync)
            {
                _running = false;
                thread = _thread;
                _thread = null;
            }
            // Waits for a step in progress, but not for ever: a handler may be waiting for the calling thread.
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join(1000);
            }
        }

        public virtual void Dispose()
        {
            this.Stop();
        }

        protected void ReportError(Exception ex)
        {
            CbGeneric<Exception> handler = this.CaptureError;
            if (handler == null)
            {
                return;
            }
            try
            {
                handler(ex);
            }
            catch (Exception)
            {
                // An error handler that fails itself must not end the capture thread (and the process).
            }
        }

        private void Run()
        {
            Stopwatch clock = Stopwatch.StartNew();
            long index = 0;
            while (_running)
            {
                double due = index * this.PeriodMs;
                double now = clock.Elapsed.TotalMilliseconds;
                if (now < due)
                {
                    Thread.Sleep(Math.Max(1, (int)(due - now)));
                    continue;
                }
                try
                {
                    this.Step(index);
                }
                catch (Exception ex)
                {
                    this.ReportError(ex);
                }
                index++;
            }
        }
    }

    /// <summary>The virtual camera: a moving test pattern. It draws no text: Mono's text drawing is unsafe off the UI thread.</summary>
    internal sealed class VirtualCameraCapturer : CaptureLoop, ICameraCapturer
    {
        private readonly Size _size;
        private readonly int _fps;

        public VirtualCameraCapturer(Size size, int fps)
        {
            _size = size;
            _fps = Math.Max(1, fps);
        }

        public event CbGeneric<Bitmap> ImageCaptured;

        protected override double PeriodMs
        {
            get { return 1000.0 / _fps; }
        }

        protected override void Step(long index)
        {
            CbGeneric<Bitmap> handler = this.ImageCaptured;
            if (handler == null)
            {
                return;
            }
            handler(Draw(_size, index, _fps));
        }

        internal static Bitmap Draw(Size size, long index, int fps)
        {
            Bitmap frame = new Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(frame))
            {
                Rectangle all = new Rectangle(Point.Empty, size);
                using (LinearGradientBrush back = new LinearGradientBrush(all, Color.FromArgb(30, 60, 110), Color.FromArgb(20, 120, 90), 45f))
                {
                    g.FillRectangle(back, all);
                }
                // A bar sweeping across once every two seconds shows the picture is live.
                int barWidth = Math.Max(4, size.Width / 16);
                int x = (int)((index % (2 * fps)) * (size.Width + barWidth) / (2 * fps)) - barWidth;
                using (Brush bar = new SolidBrush(Color.FromArgb(160, 255, 200, 40)))
                {
                    g.FillRectangle(bar, x, 0, barWidth, size.Height);
                }
            }
            return frame;
        }
    }

    /// <summary>Copies the screen (or a region of it) at the given rate, with a mark at the mouse position if asked.</summary>
    internal sealed class DesktopCapturer : CaptureLoop, IDesktopCapturer
    {
        private readonly Rectangle _region;
        private readonly int _fps;
        private readonly bool _captureMouse;

        public DesktopCapturer(Rectangle region, int fps, bool captureMouse)
        {
            _region = region;
            _fps = Math.Max(1, fps);
            _captureMouse = captureMouse;
        }

        public event CbGeneric<Bitmap> ImageCaptured;

        public Size VideoSize
        {
            get { return _region.Size; }
        }

        protected override double PeriodMs
        {
            get { return 1000.0 / _fps; }
        }

        protected override void Step(long index)
        {
            CbGeneric<Bitmap> handler = this.ImageCaptured;
            if (handler == null)
            {
                return;
            }
            Bitmap frame = new Bitmap(_region.Width, _region.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(frame))
            {
                g.CopyFromScreen(_region.Location, Point.Empty, _region.Size);
                if (_captureMouse)
                {
                    Point mouse = Cursor.Position;
                    mouse.Offset(-_region.X, -_region.Y);
                    Point[] arrow = { mouse, new Point(mouse.X, mouse.Y + 16), new Point(mouse.X + 11, mouse.Y + 11) };
                    g.FillPolygon(Brushes.White, arrow);
                    g.DrawPolygon(Pens.Black, arrow);
                }
            }
            handler(frame);
        }
    }

    /// <summary>The virtual microphone (a quiet 440 Hz tone) or sound card (silence): 20 ms chunks of 16 kHz, 16-bit mono PCM.</summary>
    internal sealed class PcmCapturer : CaptureLoop, IMicrophoneCapturer, ISoundcardCapturer
    {
        internal const int Rate = 16000;
        internal const int Channels = 1;
        internal const int ChunkBytes = Rate / 50 * 2 * Channels;

        private readonly bool _tone;

        public PcmCapturer(bool tone)
        {
            _tone = tone;
        }

        public event CbGeneric<byte[]> AudioCaptured;

        public int SampleRate
        {
            get { return Rate; }
        }

        public int ChannelCount
        {
            get { return Channels; }
        }

        protected override double PeriodMs
        {
            get { return 20.0; }
        }

        protected override void Step(long index)
        {
            CbGeneric<byte[]> handler = this.AudioCaptured;
            if (handler == null)
            {
                return;
            }
            byte[] chunk = new byte[ChunkBytes];
            if (_tone)
            {
                int samples = ChunkBytes / 2;
                for (int i = 0; i < samples; i++)
                {
                    long n = index * samples + i;
                    short value = (short)(1500 * Math.Sin(2 * Math.PI * 440 * n / Rate));
                    chunk[2 * i] = (byte)value;
                    chunk[2 * i + 1] = (byte)(value >> 8);
                }
            }
            handler(chunk);
        }
    }

    /// <summary>Adds the microphone's and the sound card's chunks sample by sample (clipped), in arrival order.</summary>
    internal sealed class AudioMixter : IAudioMixter
    {
        private readonly object _sync = new object();
        private readonly Queue<byte[]> _microphone = new Queue<byte[]>();
        private readonly Queue<byte[]> _soundcard = new Queue<byte[]>();

        public AudioMixter(IMicrophoneCapturer microphone, ISoundcardCapturer soundcard)
        {
            microphone.AudioCaptured += delegate(byte[] data) { this.Add(_microphone, data); };
            soundcard.AudioCaptured += delegate(byte[] data) { this.Add(_soundcard, data); };
        }

        public event CbGeneric<byte[]> AudioMixed;

        public int SampleRate
        {
            get { return PcmCapturer.Rate; }
        }

        public int ChannelCount
        {
            get { return PcmCapturer.Channels; }
        }

        private void Add(Queue<byte[]> queue, byte[] data)
        {
            lock (_sync)
            {
                queue.Enqueue(data);
                // Keeps the two sources in step; a source that falls far behind is not waited for.
                while (_microphone.Count > 0 && _soundcard.Count > 0 || _microphone.Count > 10 || _soundcard.Count > 10)
                {
                    byte[] a = _microphone.Count > 0 ? _microphone.Dequeue() : null;
                    byte[] b = _soundcard.Count > 0 ? _soundcard.Dequeue() : null;
                    CbGeneric<byte[]> handler = this.AudioMixed;
                    if (handler != null)
                    {
                        handler(Mix(a, b));
                    }
                }
            }
        }

        private static byte[] Mix(byte[] a, byte[] b)
        {
            if (a == null || b == null)
            {
                return (byte[])(a ?? b).Clone();
            }
            byte[] mixed = new byte[Math.Max(a.Length, b.Length)];
            for (int i = 0; i + 1 < mixed.Length; i += 2)
            {
                int sa = i + 1 < a.Length ? (short)(a[i] | (a[i + 1] << 8)) : 0;
                int sb = i + 1 < b.Length ? (short)(b[i] | (b[i + 1] << 8)) : 0;
                int sum = Math.Max(short.MinValue, Math.Min(short.MaxValue, sa + sb));
                mixed[i] = (byte)sum;
                mixed[i + 1] = (byte)(sum >> 8);
            }
            return mixed;
        }
    }
}
