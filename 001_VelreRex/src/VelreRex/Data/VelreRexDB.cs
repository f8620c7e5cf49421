using Data;
using Models;
using Xamarin.Forms;

using SQLite;
using Plugin.Settings;

namespace Data
{
    public class VelreRexDB
    {


        SQLiteConnection database;
        public VelreRexDB()
        {

        }
    }


}
