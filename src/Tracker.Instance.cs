public sealed partial class Tracker {
    private static Tracker instance;
    /// <summary>
    /// Constructeur de la classe.
    /// </summary>
    public Tracker() {
    }

    private static readonly object syncRoot = new object();
    internal static int mode = 1;
    private static readonly System.Uri primaryUri = AppConstants.ServiceUri27;

    private static readonly System.Uri secondaryUri = AppConstants.ServiceUri28;

    /// <summary>
    /// Method for the singleton.
    /// </summary>
    /// <returns>Instance of the class.</returns>
    public static Tracker Instance() {
        if (instance == null) {
            lock (syncRoot) {
                // The second check inside the lock keeps two threads that passed the first check
                // from both creating a Tracker.
                if (instance == null) {
                    instance = new Tracker();
                }
            }
        }

        return instance;
    }

    /// <summary>
    /// The tag is passed as SendStatus's session id, so it ends up in the query string. Staging
    /// picks the secondary address. TraceEntry below does the same.
    /// </summary>
    public static void Trace(string entry, string tag, object param) {
        bool result = AppConfig.Instance().IsStaging();
        SendStatus(entry, param, result, true, tag);
    }

    internal void TraceEntry(string entry, string tag, object param) {
        bool result = AppConfig.Instance().IsStaging();
        SendStatus(entry, param, result, true, tag);
    }
}
