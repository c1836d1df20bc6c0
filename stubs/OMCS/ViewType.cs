// Stand-in for OMCS.Engine.Paint.Views.ViewType (the OMCS whiteboard's drawing tools): CustomToolbar picks one
// with WhiteBoardConnector.SetCurrentViewType.
namespace OMCS.Engine.Paint.Views
{
    public enum ViewType
    {
        /// <summary>No tool: mouse input draws nothing (the toolbar's eraser and grading modes).</summary>
        None = 0,
        /// <summary>The pointer: mouse input draws nothing.</summary>
        Cursor,
        FreePen,
        Line,
        /// <summary>A line with an arrow head at its end.</summary>
        UpArrow,
        /// <summary>A line with an arrow head at both ends.</summary>
        DoubleArrow,
        Rectangle,
        Ellipse,
        Triangle,
        Text
    }
}
