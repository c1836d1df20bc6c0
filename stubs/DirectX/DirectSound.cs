// Stand-in for Microsoft.DirectX.DirectSound (Managed DirectX sound output): the device test lists the speakers
// with it and plays its test WAV at the slider's volume. There is no DirectSound here: it lists one virtual
// output device, and SecondaryBuffer reads the WAV and plays it through Mono's SoundPlayer where the machine can
// (the volume is applied to the samples before playing). Microsoft.DirectX.Direct3D is only imported (unused)
// by the program's files, so it holds only a marker type
// (a namespace is only seen from another assembly when it holds a type).
using System;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.DirectX.DirectSound
{
    /// <summary>One output device as listed by DevicesCollection.</summary>
    public class DeviceInformation
    {
        internal DeviceInformation(Guid driverGuid, string description)
        {
            this.DriverGuid = driverGuid;
            this.Description = description;
        }

        public Guid DriverGuid { get; private set; }

        public string Description { get; private set; }
    }

    /// <summary>The sound output devices: the one virtual device.</summary>
    public class DevicesCollection
    {
        internal static readonly Guid VirtualDeviceGuid = new Guid("6d0c9a43-1f1e-4a57-9d2b-5f7b1a0e0001");

        private readonly DeviceInformation[] _devices =
        {
            new DeviceInformation(VirtualDeviceGuid, "Virtual Speaker")
        };

        public int Count
        {
            get { return _devices.Length; }
        }

        public DeviceInformation this[int index]
        {
            get { return _devices[index]; }
        }
    }

    public enum CooperativeLevel
    {
        Normal = 1
    }

    [Flags]
    public enum BufferPlayFlags
    {
        Default = 0
    }

    /// <summary>An opened output device.</summary>
    public class Device : IDisposable
    {
        public Device(Guid driverGuid)
        {
            if (driverGuid != DevicesCollection.VirtualDeviceGuid)
            {
                throw new ArgumentException("No sound device with this driver GUID.", "driverGuid");
            }
        }

        /// <summary>The window the device belongs to; kept only.</summary>
        public void SetCooperativeLevel(Control owner, CooperativeLevel level)
        {
            this.Owner = owner;
        }

        internal Control Owner { get; private set; }

        public void Dispose()
        {
        }
    }

    /// <summary>A sound loaded from a WAV file, played on a device.</summary>
    public class SecondaryBuffer : IDisposable
    {
        private readonly byte[] _wave;
        private SoundPlayer _player;

        /// <summary>Loads a PCM WAV file (backslashes are taken as folder separators).</summary>
        public SecondaryBuffer(string fileName, Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            if (Path.DirectorySeparatorChar == '/')
            {
                fileName = fileName.Replace('\\', '/');
            }
            _wave = File.ReadAllBytes(fileName);
            if (_wave.Length < 44 || _wave[0] != 'R' || _wave[1] != 'I' || _wave[8] != 'W' || _wave[9] != 'A')
            {
                throw new InvalidDataException(fileName + " is not a WAV file.");
            }
        }

        /// <summary>Hundredths of a decibel, from -10000 (silent) to 0 (full level).</summary>
        public int Volume { get; set; }

        /// <summary>Plays the sound once from the start (at Volume); silent where the machine cannot play sound.</summary>
        public void Play(int priority, BufferPlayFlags flags)
        {
            this.Stop();
            try
            {
                _player = new SoundPlayer(new MemoryStream(this.ScaledWave()));
                _player.Play();
            }
            catch (Exception)
            {
                // No sound output on this machine: nothing is heard, as with muted speakers.
                _player = null;
            }
        }

        public void Stop()
        {
            if (_player != null)
            {
                try
                {
                    _player.Stop();
                }
                catch (Exception)
                {
                }
                _player = null;
            }
        }

        public void Dispose()
        {
            this.Stop();
        }

        /// <summary>The WAV with its 16-bit samples scaled by Volume (other sample sizes are left as they are).</summary>
        private byte[] ScaledWave()
        {
            byte[] wave = (byte[])_wave.Clone();
            double gain = Math.Pow(10, Math.Max(-10000, Math.Min(0, this.Volume)) / 2000.0);
            int position = 12;
            short bits = 0;
            while (position + 8 <= wave.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(wave, position, 4);
                int size = BitConverter.ToInt32(wave, position + 4);
                int data = position + 8;
                if (id == "fmt " && data + 16 <= wave.Length)
                {
                    bits = BitConverter.ToInt16(wave, data + 14);
                }
                else if (id == "data" && bits == 16)
                {
                    int end = Math.Min(wave.Length, data + size) - 1;
                    for (int i = data; i < end; i += 2)
                    {
                        short sample = (short)(BitConverter.ToInt16(wave, i) * gain);
                        wave[i] = (byte)sample;
                        wave[i + 1] = (byte)(sample >> 8);
                    }
                }
                position = data + size + (size & 1);
            }
            return wave;
        }
    }
}
