/*
 * Stores a CancelStatus as a new row in the local database.
 */
using Models;

namespace VelreRex
{
    public static class SyncQueue
    {
        public static void SendBackup(CancelStatus status)
        {
            App.Database.Insert(status);
        }
    }
}
