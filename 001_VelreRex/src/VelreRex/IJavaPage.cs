/*
 * Declares one asynchronous call taking a page name, id and data, answering with a string.
 */
using System.Threading.Tasks;
namespace VelreRex
{
    public interface IJavaPage
    {
        Task<string> checkFunction(string page, object id, string data);
    }
}
