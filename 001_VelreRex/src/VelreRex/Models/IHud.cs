using System;

namespace Models
{
    public interface IHud
    {
        void Show();
        void Show(String message);
        void ShowToast(string message);
        void Dismiss();
    }
}
