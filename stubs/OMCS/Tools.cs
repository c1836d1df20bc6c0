// Stand-in for OMCS.Tools (the OMCS SDK's device lists): the device test, the screen recorder and the
// photo/video recorders list cameras, their capture sizes and microphones through it. There are no capture
// devices here, so it lists one virtual camera and one virtual microphone; the Oraycn capturer stand-ins
// deliver generated frames and audio for them.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace OMCS.Tools
{
    /// <summary>A camera as listed by Camera.GetCameras.</summary>
    public class CameraInformation
    {
        public CameraInformation(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

    /// <summary>One capture size a camera offers.</summary>
    public class CameraCapability
    {
        public CameraCapability(Size videoSize)
        {
            this.VideoSize = videoSize;
        }

        public Size VideoSize { get; private set; }

        public override string ToString()
        {
            return this.VideoSize.Width + "x" + this.VideoSize.Height;
        }
    }

    /// <summary>A microphone as listed by SoundDevice.GetMicrophones.</summary>
    public class MicrophoneInformation
    {
        public MicrophoneInformation(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

    public static class Camera
    {
        internal const string VirtualCameraName = "Virtual Camera";

        /// <summary>The cameras present: the one virtual camera.</summary>
        public static IList<CameraInformation> GetCameras()
        {
            return new List<CameraInformation> { new CameraInformation(VirtualCameraName) };
        }

        /// <summary>
        /// The sizes the camera at index can capture, smallest first; the second one is 640x480 (the device
        /// test and the photo form open the second capability).
        /// </summary>
        public static List<CameraCapability> GetCameraCapability(int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException("index", "No camera at index " + index + ".");
            }
            return new List<CameraCapability>
            {
                new CameraCapability(new Size(320, 240)),
                new CameraCapability(new Size(640, 480)),
                new CameraCapability(new Size(1280, 720)),
                new CameraCapability(new Size(1920, 1080))
            };
        }
    }

    public static class SoundDevice
    {
        internal const string VirtualMicrophoneName = "Virtual Microphone";

        /// <summary>The microphones present: the one virtual microphone.</summary>
        public static IList<MicrophoneInformation> GetMicrophones()
        {
            return new List<MicrophoneInformation> { new MicrophoneInformation(VirtualMicrophoneName) };
        }

        /// <summary>True: the virtual sound card is always there.</summary>
        public static bool IsSoundCardInstalled()
        {
            return true;
        }
    }
}
