/*
 * Platform hooks to open the dialer or a prefilled message for a number.
 */
namespace VelreRex
{
    public interface IPhoneDialerService
    {
        void OpenPhoneDialer(string number);
        void OpenPhoneMessage(string number, string message);
    }
}
