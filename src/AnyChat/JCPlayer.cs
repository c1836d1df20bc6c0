/*
 * Binds entry points of the native JCPlayer.dll as static extern methods, all using the cdecl
 * calling convention. Most take a single int or nothing, and exe_main takes a StringBuilder
 * holding a file name. Three setters take a raw function pointer, and the three delegate types fix
 * the signatures that native code calls back with.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace LanriLor.AnyChat
{
    internal class JCPlayer
    {
        public const string JCPlayerDll = "JCPlayer.dll";

        /// <summary>
        /// The StringBuilder is marshalled as a writable character buffer, using the default ANSI
        /// character set of DllImport.
        /// </summary>
        [DllImport(JCPlayerDll, EntryPoint = "exe_main", CallingConvention = CallingConvention.Cdecl)]
        public static extern void exe_main(StringBuilder fname);

         [DllImport(JCPlayerDll, EntryPoint = "video_playorpause", CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayOrPause(int ispause);

        [DllImport(JCPlayerDll, EntryPoint = "video_seek_bar", CallingConvention = CallingConvention.Cdecl)]
        public static extern void VideoSeekBar(int position);

        [DllImport(JCPlayerDll, EntryPoint = "update_vol", CallingConvention = CallingConvention.Cdecl)]
        public static extern void UpdateVol(int vol);

        [DllImport(JCPlayerDll, EntryPoint = "video_pause", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Pause();

        [DllImport(JCPlayerDll, EntryPoint = "video_stop", CallingConvention = CallingConvention.Cdecl)]
        public static extern void VideoStop();

        [DllImport(JCPlayerDll, EntryPoint = "ffplay_quit", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FfplayQuit();

        /// <summary>
        /// The setters take IntPtr, so a caller turns a delegate into a pointer with
        /// Marshal.GetFunctionPointerForDelegate. It must keep that delegate referenced for as long
        /// as native code may call it, or the garbage collector can reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void FrameCallBack(IntPtr data, int Width, int Height);
        [DllImport(JCPlayerDll, EntryPoint = "set_frame_callback", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetFrameCallback(IntPtr ptr);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void VideoDuartionCallBack(int duartion, int volume);
        [DllImport(JCPlayerDll, EntryPoint = "set_video_duartion_callback", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVideoDuartionCallback(IntPtr ptr);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void GetVideoPositionCallback(int CurrentClock);
        [DllImport(JCPlayerDll, EntryPoint = "get_video_position_callback", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetgetVideoPositionCallback(IntPtr ptr);
    }
}
