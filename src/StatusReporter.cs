/*
 * Reports install progress to in-process listeners, to the log and to remote status tracking.
 * Listeners subscribe through lock-free add and remove operations on one static delegate. Report
 * and ReportProgress notify listeners and log the message, then build a step record and send it
 * through Tracker. ReportPageEvent builds page records instead, based on the action. Sends run on
 * a background task when the machine is online and inline when it is offline. They pass the
 * session ID when one is set. Exceptions raised while building or sending inline are logged, not
 * thrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

public sealed partial class StatusReporter
{
    /// <summary>
    /// Multicast delegate shared by every caller; it is null when no listener is subscribed.
    /// </summary>
    private static ProgressCallback progressHandler;
    public StatusReporter() {
    }
    /// <summary>
    /// Uses the default scheduler with no cancellation token. Tasks are not awaited, so an
    /// exception thrown inside a task never reaches the catch blocks below.
    /// </summary>
    private static readonly TaskFactory taskFactory = new TaskFactory(CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);
    internal static void AddProgressListener(ProgressCallback listener)
    {
        // Compare-and-swap loop: combine with the value just read and store it only if the field
        // still holds that value. If another thread changed the field in between, CompareExchange
        // returns the newer value and the loop tries again.
        ProgressCallback current = progressHandler;
        ProgressCallback previous;
        do
        {
            previous = current;
            ProgressCallback combined = previous + listener;
            current = Interlocked.CompareExchange<ProgressCallback>(ref progressHandler, combined, previous);
        }
        while ((object)current != (object)previous);
    }
    /// <summary>
    /// Same retry loop as the add method. Removing a delegate that was never added leaves the list
    /// unchanged.
    /// </summary>
    internal static void RemoveProgressListener(ProgressCallback listener)
    {
        ProgressCallback current = progressHandler;
        ProgressCallback previous;
        do
        {
            previous = current;
            ProgressCallback remaining = previous - listener;
            current = Interlocked.CompareExchange<ProgressCallback>(ref progressHandler, remaining, previous);
        }
        while ((object)current != (object)previous);
    }
    /// <summary>
    /// With send false, the message reaches only the listeners and the log. With send true, a step
    /// record is also sent. A null or empty action falls back to the default table value.
    /// </summary>
    internal static void Report(String step, String message, bool send, String action = null)
    {
        StepEvent stepEvent = new StepEvent();
        stepEvent.step = step;
        stepEvent.message = message;
        stepEvent.page = string.Empty;
        stepEvent.action = !string.IsNullOrEmpty(action) ? action : StringTable.Get(1948862788);
        try
        {
            var handler = progressHandler;
            if (handler != null)
            {
                // Step reports always pass 0 as the progress value to listeners.
                handler(0, stepEvent.message);
            }
            Logger.LogKeyValue(stepEvent.step, stepEvent.message);
            if (!send)
            {
                return;
            }
            if (stepEvent.action == StringTable.Get(1948862788))
            {
                // The page is filled only when the default action is in use; a caller-supplied
                // action keeps an empty page.
                stepEvent.page = StringTable.Get(1948862834);
            }
            if (String.IsNullOrEmpty(InstallerSession.Settings().SessionId()))
            {
                if (RuntimeChecks.IsOnline())
                {
                    // The task captures the already filled StepEvent, so it sends the values set
                    // above even though it runs later.
                    taskFactory.StartNew(stepEvent.SendWithoutSession);
                }
                else
                {
                    Tracker.SendStatus(stepEvent.action, CreateStepRecord(stepEvent.step, stepEvent.message, true, stepEvent.page), AppConfig.Instance().IsStaging(), true, null);
                }
            }
            else if (RuntimeChecks.IsOnline())
            {
                taskFactory.StartNew(stepEvent.SendWithSession);
            }
            else
            {
                Tracker.SendStatus(stepEvent.action, CreateStepRecord(stepEvent.step, stepEvent.message, true, stepEvent.page), AppConfig.Instance().IsStaging(), true, InstallerSession.Settings().SessionId());
            }
        }
        catch (Exception ex)
        {
            Logger.Log(StringTable.Get(1948855762), ex);
        }
    }
    /// <summary>
    /// Always sends, with a fixed step and action. Listeners receive the progress doubled, so 30
    /// arrives as 60. The log and the sent record carry only the message, not the number.
    /// </summary>
    internal static void ReportProgress(int progress, String message) {
        ProgressInfo info = new ProgressInfo();
        info.message = message;
        info.page = string.Empty;
        var handler = progressHandler;
        if (handler != null)
        {
            handler.Invoke(progress * 2, info.message);
        }
        Logger.Log(info.message);
        try
        {
            info.action = StringTable.Get(1948862788);
            info.step = StringTable.Get(1948863126);
            if (info.action == StringTable.Get(1948862788))
            {
                info.page = StringTable.Get(1948862834);
            }
            if (String.IsNullOrEmpty(InstallerSession.Settings().SessionId()))
            {
                if (RuntimeChecks.IsOnline())
                {
                    taskFactory.StartNew(info.SendWithoutSession);
                }
                else
                {
                    Tracker.SendStatus(info.action, CreateStepRecord(info.step, info.message, true, info.page), AppConfig.Instance().IsStaging(), true, null);
                }
            }
            else if (RuntimeChecks.IsOnline())
            {
                taskFactory.StartNew(info.SendWithSession);
            }
            else
            {
                Tracker.SendStatus(info.action, CreateStepRecord(info.step, info.message, true, info.page), AppConfig.Instance().IsStaging(), true, InstallerSession.Settings().SessionId());
            }
        }
        catch (Exception ex)
        {
            Logger.Log(StringTable.Get(1948863107), ex);
        }
    }
    /// <summary>
    /// Builds a step record from the session's install record, with a millisecond timestamp as the
    /// step id and a seconds timestamp as the create date. One specific trigger overrides the
    /// caller's page with a fixed value.
    /// </summary>
    private static TelemetryRecord2 CreateStepRecord(string step, string message, bool flag, String page) {
        InstallRecordHolder record = InstallerSession.Current().Record();
        TelemetryRecord2 result = new TelemetryRecord2{CampaignId = record.campaignId(), HomepageSet = record.homepage(), InstallId = record.installId(), MachineId = record.machineId(), Version = record.productVersion(), Trigger = InstallerSession.UserTrigger(), ProductVersion = record.productVersion(), PartnerId = record.partnerID(), SearchSet = record.searchEngine(), Step = step, Message = message, OsBit = Logger.GetOsBit(), OsVersion = EnvironmentChecks.GetOsVersionString(), NanoUniqueId = record.uniqueId(), NanoStepId = Logger.GetUnixMilliseconds(), CreateDate = Logger.GetUnixSeconds()
        };
        if (InstallerSession.UserTrigger() == StringTable.Get(1948857207))
        {
            result.Page = StringTable.Get(1948863187);
        }
        else
        {
            result.Page = page;
        }
        return result;
    }
    /// <summary>
    /// Same session fields as the step record, but without step, message or ids. Two trigger values
    /// replace the page with a fixed value.
    /// </summary>
    private static StatusRecord CreatePageRecord(string page) {
        InstallRecordHolder record = InstallerSession.Current().Record();
        StatusRecord result = new StatusRecord();
        result.CampaignId = record.campaignId();
        result.HomepageSet = record.homepage();
        result.InstallId = record.installId();
        result.MachineId = record.machineId();
        result.Version = record.productVersion();
        result.Trigger = InstallerSession.UserTrigger();
        result.ProductVersion = record.productVersion();
        result.PartnerId = record.partnerID();
        result.SearchSet = record.searchEngine();
        result.OsBit = Logger.GetOsBit();
        result.OsVersion = EnvironmentChecks.GetOsVersionString();
        result.CreateDate = Logger.GetUnixSeconds();
        if (InstallerSession.UserTrigger() == StringTable.Get(1948857207) || InstallerSession.UserTrigger() == StringTable.Get(1948852909))
        {
            result.Page = StringTable.Get(1948863217);
        }
        else
        {
            result.Page = page;
        }
        return result;
    }
    /// <summary>
    /// The page is chosen from the action. The send depends on the session: with none, two sends go
    /// out with the fourth Tracker argument true and then false. A session ID containing a marker
    /// value gets one send with false. Any other session ID gets one send with true.
    /// </summary>
    internal static void ReportPageEvent(string action){
        PageEvent pageEvent = new PageEvent();
        pageEvent.action = action;
        pageEvent.page = string.Empty;
        try
        {
            if (action == StringTable.Get(1948862998) || action == StringTable.Get(1948876213))
            {
                pageEvent.page = StringTable.Get(1948875219);
            }
            if (action == StringTable.Get(1948852909))
            {
                pageEvent.page = StringTable.Get(1948862990);
            }
            Logger.Log(StringTable.Get(1948863021) + action);
            if (String.IsNullOrEmpty(InstallerSession.Settings().SessionId()))
            {
                if (RuntimeChecks.IsOnline())
                {
                    // Two independent tasks, so the order in which they arrive is not fixed.
                    taskFactory.StartNew(pageEvent.SendFirstWithoutSession);
                    taskFactory.StartNew(pageEvent.SendSecondWithoutSession);
                }
                else
                {
                    Tracker.SendStatus(pageEvent.action, CreatePageRecord(pageEvent.page), AppConfig.Instance().IsStaging(), true, null);
                    Tracker.SendStatus(pageEvent.action, CreatePageRecord(pageEvent.page), AppConfig.Instance().IsStaging(), false, null);
                }
            }
            else if (InstallerSession.Settings().SessionId().Contains(StringTable.Get(1948863051)))
            {
                if (RuntimeChecks.IsOnline())
                {
                    taskFactory.StartNew(pageEvent.SendMatchedSession);
                }
                else
                {
                    Tracker.SendStatus(pageEvent.action, CreatePageRecord(pageEvent.page), AppConfig.Instance().IsStaging(), false, InstallerSession.Settings().SessionId());
                }
            }
            else if (RuntimeChecks.IsOnline())
            {
                taskFactory.StartNew(pageEvent.SendWithSession);
            }
            else
            {
                Tracker.SendStatus(pageEvent.action, CreatePageRecord(pageEvent.page), AppConfig.Instance().IsStaging(), true, InstallerSession.Settings().SessionId());
            }
        }
        catch (Exception ex)
        {
            Logger.Log(StringTable.Get(1948855762), ex);
        }
    }
    /// <summary>
    /// Splits the text on Environment.NewLine and drops empty lines. Each remaining line is sent as
    /// its own report under one fixed step; on Windows, "a\r\n\r\nb" yields two reports.
    /// </summary>
    internal static void ReportLines(String text)
    {
        foreach (String line in text.Split(new string[]{Environment.NewLine}, StringSplitOptions.None).Where(FilterCache.CachedFilter ?? (FilterCache.CachedFilter = new Func<string, bool>(FilterCache.Instance.Filter))))
        {
            Report(StringTable.Get(1948863090), line, true, null);
        }
    }
    /// <summary>
    /// Takes trigger, button, placement and page from the source record and everything else from
    /// the current session. Feature and Name get the same table value, and a null source throws
    /// NullReferenceException.
    /// </summary>
    public TelemetryRecord CreateTelemetry(TelemetryRecord source) {
        InstallRecordHolder record = InstallerSession.Current().Record();
        return new TelemetryRecord{CampaignId = record.campaignId(), InstallId = record.installId(), MachineId = record.machineId(), Version = record.productVersion(), ProductVersion = record.productVersion(), PartnerId = record.partnerID(), OsBit = Logger.GetOsBit(), Trigger = source.Trigger, OsVersion = EnvironmentChecks.GetOsVersionString(), Button = source.Button, Feature = StringTable.Get(1948863074), Placement = source.Placement, Name = StringTable.Get(1948863074), Page = source.Page, CreateDate = Logger.GetUnixSeconds()
        };
    }
    /// <summary>
    /// Same session-based copy as CreateTelemetry, except that it keeps the source's inactivity
    /// duration and has no button field.
    /// </summary>
    public UsageEvent CreateEvent(UsageEvent source) {
        InstallRecordHolder record = InstallerSession.Current().Record();
        return new UsageEvent{CampaignId = record.campaignId(), InstallId = record.installId(), MachineId = record.machineId(), Version = record.productVersion(), ProductVersion = record.productVersion(), PartnerId = record.partnerID(), OsBit = Logger.GetOsBit(), Trigger = source.Trigger, OsVersion = EnvironmentChecks.GetOsVersionString(), Feature = StringTable.Get(1948863074), Placement = source.Placement, Name = StringTable.Get(1948863074), Page = source.Page, CreateDate = Logger.GetUnixSeconds(), InactivityDuration = source.InactivityDuration
        };
    }
    private sealed partial class ProgressInfo {
        /// <summary>
        /// Snapshot of one progress report. The background send methods read these fields after
        /// ReportProgress has set them.
        /// </summary>
        public string message;
        public string page;
        public string action;
        public string step;
        public ProgressInfo() {
        }
        internal void SendWithoutSession() {
            Tracker.SendStatus(action, CreateStepRecord(step, message, true, page), AppConfig.Instance().IsStaging(), true, null);
        }
        internal void SendWithSession() {
            Tracker.SendStatus(action, CreateStepRecord(step, message, true, page), AppConfig.Instance().IsStaging(), true, InstallerSession.Settings().SessionId());
        }
    }
    private sealed partial class PageEvent {
        /// <summary>
        /// Snapshot of one page event. Each Send method rebuilds a page record when it runs, so
        /// session fields are read at send time.
        /// </summary>
        public string action;
        public string page;
        public PageEvent() {
        }
        internal void SendFirstWithoutSession() {
            Tracker.SendStatus(action, CreatePageRecord(page), AppConfig.Instance().IsStaging(), true, null);
        }
        internal void SendSecondWithoutSession() {
            Tracker.SendStatus(action, CreatePageRecord(page), AppConfig.Instance().IsStaging(), false, null);
        }
        internal void SendMatchedSession() {
            Tracker.SendStatus(action, CreatePageRecord(page), AppConfig.Instance().IsStaging(), false, InstallerSession.Settings().SessionId());
        }
        internal void SendWithSession() {
            Tracker.SendStatus(action, CreatePageRecord(page), AppConfig.Instance().IsStaging(), true, InstallerSession.Settings().SessionId());
        }
    }
    [Serializable]
    private sealed partial class FilterCache {
        /// <summary>
        /// The Where predicate is stored here once and reused by every ReportLines call.
        /// </summary>
        public static Func<string, bool> CachedFilter;
        public static readonly StatusReporter.FilterCache Instance = new StatusReporter.FilterCache();
        public FilterCache() {
        }
        internal bool Filter(string line) {
            return !String.IsNullOrEmpty(line);
        }
    }
    private sealed partial class StepEvent {
        /// <summary>
        /// Snapshot of one step report that the background send methods read later.
        /// </summary>
        public string action;
        public string step;
        public string message;
        public string page;
        public StepEvent() {
        }
        internal void SendWithoutSession() {
            Tracker.SendStatus(action, CreateStepRecord(step, message, true, page), AppConfig.Instance().IsStaging(), true, null);
        }
        internal void SendWithSession() {
            Tracker.SendStatus(action, CreateStepRecord(step, message, true, page), AppConfig.Instance().IsStaging(), true, InstallerSession.Settings().SessionId());
        }
    }
    /// <summary>
    /// Listener signature: a progress value (0 for step reports, doubled for progress reports) and
    /// the message text.
    /// </summary>
    internal delegate void ProgressCallback(int progress, string message);
}
