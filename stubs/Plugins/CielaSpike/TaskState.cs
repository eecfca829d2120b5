// Stand-in for Thread Ninja's TaskState.
namespace CielaSpike
{
    public enum TaskState
    {
        Init,
        Running,
        Done,
        Cancelled,
        Error
    }
}
