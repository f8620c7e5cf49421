/*
 * Contract for showing and dismissing a progress HUD, with an optional title, message and
 * MaskType, or a toast.
 */
using System;

namespace Models
{
    public interface IHud
    {
        void Show();
        void Show(String message);
        void Show(string title, string message, MaskType maskType);
        void ShowToast(string message);
        void Dismiss();
    }
}
