/*
 * Keeps syncing the user's contacts and reports progress to subscribers through MessagingCenter on
 * the "AppActivitySyncing" channel. Each pass fetches the unsynced contacts, verifies them, then
 * fetches the synced ones while a callback posts progress. One LoadMessage instance is reused for
 * every send in a pass. The static WebIntelligence.isSyncing flag is shared state: the loop runs
 * while it stays true, and this method clears it when nothing is left or when cancellation is
 * seen.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace VelreRex
{
    public class ContactLoadTask
    {
        public ContactLoadTask()
        {

        }

        public async Task LoadUserContacts(CancellationToken token)
        {
            do
            {
                LoadMessage message = new LoadMessage();

                var unverifiedUsers = await AWSS3UserContactSync.getUnSyncedUserContacts();

                // An empty list ends the whole task: a completed message with Total 0 is sent and
                // the shared flag is cleared.
                if(unverifiedUsers.Count == 0)
                {
                    message.Total = 0;
                    message.IsContactSynced = true;
                    message.isCompleted = true;
                    message.Message = "Contact setup completed.";

                    MessagingCenter.Send(message, "AppActivitySyncing");

                    WebIntelligence.isSyncing = false;

                    return;
                }

                message.Total = unverifiedUsers.Count;
                message.IsContactSynced = true;
                message.isCompleted = false;
                message.Message = "Contact setup has been started.";

                MessagingCenter.Send(message, "AppActivitySyncing");

                await AWSS3UserContactSync.verifyUserContacts(unverifiedUsers);

                await AWSS3UserContactSync.getSyncedUserContacts((total) => {

                    message.isCompleted = false;
                    message.Total = total;
                    message.IsContactSynced = true;
                    message.Synced = total;
                    message.Message = "Contact setup is in progress.";

                    MessagingCenter.Send(message, "AppActivitySyncing");

                });

                // Cancellation is checked only after a full pass, so a verify or fetch already in
                // progress finishes first.
                if(token.IsCancellationRequested)
                {
                    WebIntelligence.isSyncing = false;
                    return;
                }

                await Task.Delay(1000);

            } while (WebIntelligence.isSyncing);

            if(WebIntelligence.isSyncing)
            {
                await LoadUserContacts(token);
            }
        }
    }

    /// <summary>
    /// Carries no data, so the type itself is the message.
    /// </summary>
    public class StartContactLoadTaskMessage
    {
        
    }

    public class StopContactLoadTaskMessage
    {
        
    }
} 
