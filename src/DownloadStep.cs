using System;

/// <summary>
/// Base of the download steps: holds the time allowed for one download and the number of tries.
/// The download itself is the subclass's Perform (SelfUpdateStep).
/// </summary>
internal class DownloadStep : IInstallStep
{
    protected TimeSpan timeout;
    protected int retries;

    internal DownloadStep(TimeSpan timeout, int retries)
    {
        this.timeout = timeout;
        this.retries = retries;
    }

    public virtual string Step
    {
        get
        {
            return GetType().Name;
        }
    }

    public virtual void Perform()
    {
    }
}
