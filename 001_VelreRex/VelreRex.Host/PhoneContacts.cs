// Stand-in for the phone's address book (a device): contacts.json in the data folder.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Models;
using Newtonsoft.Json;
using Xamarin.Forms;

[assembly: Dependency(typeof(VelreRex.Host.PhoneContacts))]
namespace VelreRex.Host
{
    public class PhoneContacts : IPoneContacts
    {
        public Task<List<UserContacts>> GetContacts()
        {
            var path = Path.Combine(Startup.DataFolder, "contacts.json");
            return Task.FromResult(File.Exists(path) ? JsonConvert.DeserializeObject<List<UserContacts>>(File.ReadAllText(path)) : new List<UserContacts>());
        }
    }
}
