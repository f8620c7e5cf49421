/*
 * Keeps the app's SQLite database in VelreRex.db3 inside the host data folder and hands out
 * connections with every stored table already created.
 */
using System.IO;
using Models;
using SQLite;
using Xamarin.Forms;

[assembly: Dependency(typeof(VelreRex.Host.SQLiteDesktop))]
namespace VelreRex.Host
{
    public class SQLiteDesktop : ISQLite
    {
        public SQLiteConnection GetConnection()
        {
            var connection = new SQLiteConnection(GetZipDBPath());
            // CreateTable runs on every call, and sqlite-net only makes a missing table or adds
            // missing columns, so data survives repeated calls.
            connection.CreateTable<Setting>();
            connection.CreateTable<ResourceFile>();
            connection.CreateTable<UserInfo>();
            connection.CreateTable<JourneyMessage>();
            connection.CreateTable<UserContacts>();
            connection.CreateTable<UserSchedules>();
            connection.CreateTable<AvailablePlan>();
            connection.CreateTable<CancelStatus>();
            return connection;
        }

        /// <summary>
        /// GlobalConstants.DownloadFile saves resource files in this path's folder, so moving the
        /// database also moves downloads.
        /// </summary>
        public string GetZipDBPath() => Path.Combine(Startup.DataFolder, "VelreRex.db3");

        /// <summary>
        /// Reads the whole file into memory and throws if no connection has created it yet.
        /// </summary>
        public byte[] GetFileStream() => File.ReadAllBytes(GetZipDBPath());
    }
}
