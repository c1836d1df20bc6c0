// Stand-in for LumiSoft.Media.Wave (LumiSoft's wave-in/wave-out audio): the device test loops the microphone
// back to the speaker with it and drives its level meter from the captured buffers. There are no audio devices
// here: it lists one virtual input and one virtual output; WaveIn raises BufferFull with a tone whose loudness
// rises and falls (so the meter moves), one buffer per buffer-length of time; WaveOut takes what it is given.
using System;
using System.Diagnostics;
using System.Threading;

namespace LumiSoft.Media.Wave
{
    /// <summary>Receives one full capture buffer (PCM in the format WaveIn was opened with).</summary>
    public delegate void BufferFullHandler(byte[] buffer);

    public class WavInDevice
    {
        internal WavInDevice(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    public class WavOutDevice
    {
        internal WavOutDevice(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    public class WaveIn : IDisposable
    {
        private readonly int _samplesPerSecond;
        private readonly int _bitsPerSample;
        private readonly int _channels;
        private readonly int _bufferSize;
        private Thread _thread;
        private volatile bool _running;

        /// <summary>Opens an input device for PCM at samplesPerSecond, bitsPerSample (8 or 16), channels, in buffers of bufferSize bytes.</summary>
        public WaveIn(WavInDevice device, int samplesPerSecond, int bitsPerSample, int channels, int bufferSize)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            if (bitsPerSample != 8 && bitsPerSample != 16)
            {
                throw new ArgumentException("Only 8 and 16 bits per sample are supported.", "bitsPerSample");
            }
            _samplesPerSecond = samplesPerSecond;
            _bitsPerSample = bitsPerSample;
            _channels = channels;
            _bufferSize = bufferSize;
        }

        /// <summary>The input devices: the one virtual microphone.</summary>
        public static WavInDevice[] Devices
        {
            get { return new WavInDevice[] { new WavInDevice("Virtual Microphone") }; }
        }

        /// <summary>Raised on a capture thread for each full buffer.</summary>
        public event BufferFullHandler BufferFull;

        public void Start()
        {
            if (_running)
            {
                return;
            }
            _running = true;
            _thread = new Thread(this.Run);
            _thread.IsBackground = true;
            _thread.Name = "WaveIn";
            _thread.Start();
        }

        public void Stop()
        {
            _running = false;
            Thread thread = _thread;
            _thread = null;
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join(1000);
            }
        }

        public void Dispose()
        {
            this.Stop();
        }

        private void Run()
        {
            int bytesPerFrame = _bitsPerSample / 8 * _channels;
            int framesPerBuffer = _bufferSize / bytesPerFrame;
            double bufferMs = 1000.0 * framesPerBuffer / _samplesPerSecond;
            Stopwatch clock = Stopwatch.StartNew();
            long index = 0;
            while (_running)
            {
                double due = index * bufferMs;
                double now = clock.Elapsed.TotalMilliseconds;
                if (now < due)
                {
                    Thread.Sleep(Math.Max(1, (int)(due - now)));
                    continue;
                }
                byte[] buffer = this.Tone(index * framesPerBuffer, framesPerBuffer, bytesPerFrame);
                BufferFullHandler handler = this.BufferFull;
                if (handler != null)
                {
                    try
                    {
                        handler(buffer);
                    }
                    catch (Exception)
                    {
                        // A failing handler loses this buffer only; the capture goes on.
                    }
                }
                index++;
            }
        }

        /// <summary>A 440 Hz tone whose loudness swells and fades once every two seconds.</summary>
        private byte[] Tone(long firstFrame, int frames, int bytesPerFrame)
        {
            byte[] buffer = new byte[frames * bytesPerFrame];
            for (int f = 0; f < frames; f++)
            {
                double t = (double)(firstFrame + f) / _samplesPerSecond;
                double loudness = 0.05 + 0.45 * (1 - Math.Cos(Math.PI * t)) / 2;
                double value = loudness * Math.Sin(2 * Math.PI * 440 * t);
                for (int c = 0; c < _channels; c++)
                {
                    int offset = f * bytesPerFrame + c * (_bitsPerSample / 8);
                    if (_bitsPerSample == 16)
                    {
                        short sample = (short)(value * short.MaxValue);
                        buffer[offset] = (byte)sample;
                        buffer[offset + 1] = (byte)(sample >> 8);
                    }
                    else
                    {
                        buffer[offset] = (byte)(128 + value * 127);
                    }
                }
            }
            return buffer;
        }
    }

    public class WaveOut : IDisposable
    {
        /// <summary>Opens an output device for PCM at samplesPerSecond, bitsPerSample, channels.</summary>
        public WaveOut(WavOutDevice device, int samplesPerSecond, int bitsPerSample, int channels)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
        }

        /// <summary>The output devices: the one virtual speaker.</summary>
        public static WavOutDevice[] Devices
        {
            get { return new WavOutDevice[] { new WavOutDevice("Virtual Speaker") }; }
        }

        /// <summary>Takes the buffer (the virtual speaker has no sound to make).</summary>
        public void Play(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            if (offset < 0 || count < 0 || offset + count > buffer.Length)
            {
                throw new ArgumentOutOfRangeException("count");
            }
        }

        public void Dispose()
        {
        }
    }
}
