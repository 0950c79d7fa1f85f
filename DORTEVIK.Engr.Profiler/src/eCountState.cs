/*
 * Defines five counting states in order, INIT through STOP, valued 0 to 4.
 */
namespace DORTEVIK.Engr.Profiler
{
    public enum eCountState
    {
        INIT,
        START,
        WAIT,
        COUNT,
        STOP
    }
}
