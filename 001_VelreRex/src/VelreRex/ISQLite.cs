/*
 * Contract exposing an SQLiteConnection, a zip database path, and file contents as bytes.
 */
using SQLite;

namespace VelreRex
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection();
        string GetZipDBPath();
        byte[] GetFileStream();
    }
}
