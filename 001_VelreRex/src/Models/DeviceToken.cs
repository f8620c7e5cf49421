/*
 * Defines a sqlite-net table row for device tokens and their contact times, plus a static helper
 * that empties that table.
 */
using System;
using SQLite;
namespace Models
{
    public class DeviceToken
    {
        #region constructors
        public DeviceToken()
        {
        }
        #endregion

        #region getter and setter
        /// <summary>
        /// SQLite assigns the key on insert.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int ID { set; get; }

        public string DeviceTokenNo { set; get; }

        public DateTime ContactTokenDtTime { set; get; }

        #endregion
        #region methods       


        /// <summary>
        /// Removes every DeviceToken row, using the database taken from a new PersistentData
        /// instance.
        /// </summary>
        public static void Truncate()
        {
            var db = new PersistentData().LayoutDB;
            db.DeleteAll<DeviceToken>();
        }
        #endregion
    }
}
