// Stand-in for ESBasic's generic callback delegates (ESBasic.CbGeneric): the program uses them as the
// event and BeginInvoke types of the capture, whiteboard and page-converter stand-ins and in its own forms.
namespace ESBasic
{
    /// <summary>A callback with no argument (Videotape runs StopRecordAsyn through BeginInvoke).</summary>
    public delegate void CbGeneric();

    /// <summary>A callback with one argument (Bitmap, Exception, byte[], double, ConnectResult).</summary>
    public delegate void CbGeneric<T>(T obj);

    /// <summary>A callback with two arguments (the page converter's progress: page index, page count).</summary>
    public delegate void CbGeneric<T1, T2>(T1 obj1, T2 obj2);
}
