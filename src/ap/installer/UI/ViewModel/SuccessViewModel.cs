using System;

namespace ap.installer.UI.ViewModel
{
    /// <summary>
    /// Default first page of the installer when it is neither uninstalling nor in auto-install
    /// mode.
    /// </summary>
    public class SuccessViewModel : ObservableObject
    {
        public SuccessViewModel()
        {
        }

        /// <summary>
        /// Raised by the installer header's minimize button with the button's name as sender; set
        /// with the type, so it is there before any page is made, and logs that name.
        /// </summary>
        public static EventHandler ActivityHandler = (sender, e) => Logger.Log(Convert.ToString(sender));
    }
}
