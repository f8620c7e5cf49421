/*
 * Extension methods on an SQLite connection split the UserContacts table into tab lists and find a
 * contact's place within a tab. Each list method passes one filter to Tab, which runs the query
 * and returns rows sorted by given name. The Total… methods rebuild the whole matching tab list on
 * every call and search it by ID. Each Task they return is already complete, so all the database
 * work happens before the caller awaits.
 */
using Data;
using VelreRex.Helpers;
using Models;
using Xamarin.Forms;

using SQLite;
using Plugin.Settings;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Data
{
    public static class VelreRexDB
    {


        static SQLiteConnection database;
        static VelreRexDB()
        {

        }

        // ContactsMainPage's tabs: NEW CONTACT not skipped and INVITE skipped, both not invited (as ContactInvite); IGNORED skipped (as ContactIgnore); LEO and JOINED accepted, FOLLOW UP invited.
        public static List<UserContacts> NewContacts(this SQLiteConnection db) => Tab(db, c => c.IsSkipped == false && c.IsInvited == false);
        public static List<UserContacts> LeoContacts(this SQLiteConnection db) => Tab(db, c => c.ContactInvitationStatus == Contact_Invitation_Status.Accepted);
        public static List<UserContacts> InviteContacts(this SQLiteConnection db) => Tab(db, c => c.IsSkipped == true && c.IsInvited == false);
        public static List<UserContacts> FollowUpContacts(this SQLiteConnection db) => Tab(db, c => c.ContactInvitationStatus == Contact_Invitation_Status.Invited);
        public static List<UserContacts> JoinedContacts(this SQLiteConnection db) => Tab(db, c => c.ContactInvitationStatus == Contact_Invitation_Status.Accepted);
        public static List<UserContacts> IgnoreContacts(this SQLiteConnection db) => Tab(db, c => c.IsSkipped == true);

        /// <summary>
        /// The OrderBy on Given_name comes before the filter, so every tab list comes back in
        /// given-name order. ToList runs the query against db immediately, so each call reads the
        /// table afresh.
        /// </summary>
        static List<UserContacts> Tab(SQLiteConnection db, System.Linq.Expressions.Expression<System.Func<UserContacts, bool>> tab) => db.Table<UserContacts>().OrderBy(c => c.Given_name).Where(tab).ToList();

        /// <summary>
        /// Counts every row in the table, whatever its tab; the count runs synchronously and is
        /// then wrapped in a completed task.
        /// </summary>
        public static Task<int> GetTotalContactCounts(this SQLiteConnection db) => Task.FromResult(db.Table<UserContacts>().Count());

        // A tab's count of the contacts before the given one: its position in the tab.
        public static Task<int> TotalNewContact(this SQLiteConnection db, UserContacts contact) => Position(db.NewContacts(), contact);
        public static Task<int> TotalLeoContact(this SQLiteConnection db, UserContacts contact) => Position(db.LeoContacts(), contact);
        public static Task<int> TotalInviteContact(this SQLiteConnection db, UserContacts contact) => Position(db.InviteContacts(), contact);
        public static Task<int> TotalFollowUpContact(this SQLiteConnection db, UserContacts contact) => Position(db.FollowUpContacts(), contact);
        public static Task<int> TotalJoinedContact(this SQLiteConnection db, UserContacts contact) => Position(db.JoinedContacts(), contact);
        public static Task<int> TotalIgnoreContact(this SQLiteConnection db, UserContacts contact) => Position(db.IgnoreContacts(), contact);

        /// <summary>
        /// Matching is by ID rather than by reference, so a separately loaded copy of a contact is
        /// still found. The first contact gives 0, the third by given name gives 2, and a contact
        /// that is not in that tab gives -1.
        /// </summary>
        static Task<int> Position(List<UserContacts> tab, UserContacts contact) => Task.FromResult(tab.FindIndex(c => c.ID == contact.ID));
    }


}
