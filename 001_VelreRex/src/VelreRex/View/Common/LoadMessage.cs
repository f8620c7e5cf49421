/*
 * A data holder for load progress: total and synced counts, two completion flags, a message, and
 * the tab set at construction.
 */
namespace VelreRex
{
    public class LoadMessage
    {
        public int Total { set; get; }
        public int Synced { set; get; }
        public bool IsContactSynced { set; get; }
        public bool isCompleted { set; get; }
        public string Message { set; get; }
        public string tab { set; get; }

        public LoadMessage(string tab)
        {
            this.tab = tab;
        }
    }
}
