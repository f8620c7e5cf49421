/*
 * A data holder carrying one settable message string.
 */
namespace VelreRex
{
    public class SyncPuchMessage
    {
        public string Message { set; get; }
    }
}
