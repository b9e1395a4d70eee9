namespace ap.installer.UI.ViewModel
{
    /// <summary>
    /// Progress page of the installer, opened first in auto-install mode. Install mode has no step
    /// list, so the page runs nothing and shows only its layout.
    /// </summary>
    public class InstallationProgressViewModel : ObservableObject
    {
        public InstallationProgressViewModel()
        {
        }
    }
}
