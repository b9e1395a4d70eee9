namespace ap.installer.UI.ViewModel
{
    /// <summary>
    /// Failure page, shown when the run behind a progress page returns a non-zero status.
    /// </summary>
    public class InstallationErrorViewModel : ObservableObject
    {
        public InstallationErrorViewModel(ErrorKind kind)
        {
            Kind = kind;
        }

        /// <summary>
        /// The run that failed.
        /// </summary>
        public ErrorKind Kind { get; }

        public enum ErrorKind
        {
            Uninstallation
        }
    }
}
