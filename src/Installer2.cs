using System.Diagnostics;

/// <summary>
/// Start-up object of App.Main: made and started before the session, given the offline extras by
/// name, and finished after the UI or headless run.
/// </summary>
internal sealed class Installer2
{
    public Installer2()
    {
    }

    /// <summary>
    /// Start. App.Main logs before and after it; there is nothing more to prepare here.
    /// </summary>
    public void Start()
    {
    }

    /// <summary>
    /// One of the three extras App.Main names when offline; each is written to the trace log.
    /// </summary>
    public void RunOfflineStep(string name)
    {
        Logger.Log(name);
    }

    /// <summary>
    /// Finish: the trace log is flushed so the run's lines are on disk before Main returns.
    /// </summary>
    public void Finish()
    {
        Trace.Flush();
    }
}
