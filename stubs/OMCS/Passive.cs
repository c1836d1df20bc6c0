// Stand-in for OMCS.Passive.ConnectResult (the OMCS SDK's connect outcome): the whiteboard connector reports
// it through ConnectEnded. The classroom files name the success value both Succeed and Success, so both exist
// and are equal.
namespace OMCS.Passive
{
    public enum ConnectResult
    {
        Succeed = 0,
        Success = Succeed
    }
}
