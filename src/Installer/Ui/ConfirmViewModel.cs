using System;

namespace Installer.Ui
{
    /// <summary>
    /// View model of the confirmation dialog MessageWindow; the window gives it CloseAction so the
    /// dialog can be closed from here.
    /// </summary>
    public sealed class ConfirmViewModel : ObservableObject
    {
        public ConfirmViewModel()
        {
        }

        public Action CloseAction { get; set; }
    }
}
