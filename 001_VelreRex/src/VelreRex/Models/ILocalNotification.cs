/*
 * Contract posting a local notification with an action, a body and a badge number.
 */
namespace Models
{
    public interface ILocalNotification
    {
        void Notify(string action, string body, int badge);
    }
}
