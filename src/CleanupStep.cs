/*
 * Runs a closing install step whose behaviour is fixed by the kind given to the constructor. The
 * two cleanup kinds delete product folders and return. Install, UpdateNotification and Update each
 * pass their kind name to the tracker and report status when the config is in repair,
 * impersonation or protect mode. Two dictionaries map those three kinds to handler delegates, and
 * every delegate targets the one shared StepHandlerCache instance. The delegates are kept in that
 * class's static fields, so after the first construction later instances reuse the same delegate
 * objects.
 */
using System;
using System.Collections.Generic;

internal sealed partial class CleanupStep : IInstallStep
{
    private CleanupStep.StepKind kind;
    /// <summary>
    /// Used on the repair or impersonation path. The ?? fills each static cache field on first use,
    /// and Install, UpdateNotification and Update are its only keys.
    /// </summary>
    private Dictionary<CleanupStep.StepKind, CleanupStep.StepAction> installHandlers = new Dictionary<CleanupStep.StepKind, CleanupStep.StepAction>{{CleanupStep.StepKind.Install, StepHandlerCache.installHandlerZero ?? (StepHandlerCache.installHandlerZero = new StepAction(StepHandlerCache.Instance.RunInstallZero))}, {CleanupStep.StepKind.UpdateNotification, StepHandlerCache.installHandlerOne ?? (StepHandlerCache.installHandlerOne = new StepAction(StepHandlerCache.Instance.RunInstallOne))}, {CleanupStep.StepKind.Update, StepHandlerCache.installHandlerTwo ?? (StepHandlerCache.installHandlerTwo = new StepAction(StepHandlerCache.Instance.RunInstallTwo))}};
    /// <summary>
    /// Used on the protect path. For the same kind, its handler traces the same name as the
    /// matching entry in installHandlers.
    /// </summary>
    private Dictionary<CleanupStep.StepKind, CleanupStep.StepAction> updateHandlers = new Dictionary<CleanupStep.StepKind, CleanupStep.StepAction>{{CleanupStep.StepKind.Install, StepHandlerCache.updateHandlerZero ?? (StepHandlerCache.updateHandlerZero = new StepAction(StepHandlerCache.Instance.RunUpdateZero))}, {CleanupStep.StepKind.UpdateNotification, StepHandlerCache.updateHandlerOne ?? (StepHandlerCache.updateHandlerOne = new StepAction(StepHandlerCache.Instance.RunUpdateOne))}, {CleanupStep.StepKind.Update, StepHandlerCache.updateHandlerTwo ?? (StepHandlerCache.updateHandlerTwo = new StepAction(StepHandlerCache.Instance.RunUpdateTwo))}};
    public CleanupStep(CleanupStep.StepKind kind)
    {
        this.kind = kind;
    }
    public string Step
    {
        get
        {
            // Every report this class sends carries this one label as its step, whatever the kind.
            return "CloseSplash";
        }
    }
    public void Perform()
    {
        // The runner's failure path cleans the data folder; the uninstaller's Close also removes
        // the product roots that the uninstall list's final pass removes.
        if (kind == CleanupStep.StepKind.CleanUpDataFolderOnlyInitialCleaningFolder || kind == CleanupStep.StepKind.CleanUpAllFolders)
        {
            Logger.DeleteDirectoryForce(AppPaths.GetRoamingProductFolder());
            // The roaming data folder is removed in both cleanup kinds. Only CleanUpAllFolders
            // also removes the three product root folders.
            if (kind == CleanupStep.StepKind.CleanUpAllFolders)
            {
                Logger.DeleteDirectoryForce(AppPaths.GetCommonProductRootPath());
                Logger.DeleteDirectoryForce(AppPaths.GetLocalProductRootPath());
                Logger.DeleteDirectoryForce(AppPaths.GetRoamingProductRootPath());
            }
            // Cleanup kinds stop here, so they never reach the mode checks or the handler lookups.
            return;
        }
        // Repair or impersonation takes precedence: if protect is also set, only the install
        // handlers run and the protect branch is skipped.
        if (AppConfig.Instance().isRepair() || AppConfig.Instance().isMalImpersonation())
        {
            // The first report passes send false, so it only reaches listeners and the log. The
            // closing report below passes true, so it is also sent through the tracker.
            StatusReporter.Report(Step, "on repair", false, null);
            // Only the three trackable kinds have entries. Any other kind that gets here throws
            // KeyNotFoundException, which Perform does not catch.
            installHandlers[kind].Invoke(Tracker.Instance());
            // At most one of these three checks matches, so exactly one closing report is sent per
            // trackable kind.
            if (kind.Equals(CleanupStep.StepKind.Update))
            {
                StatusReporter.Report(Step, "repair on update over", true, null);
                return;
            }
            if (kind.Equals(CleanupStep.StepKind.Install))
            {
                StatusReporter.Report(Step, "repair on install over", true, null);
                return;
            }
            if (kind.Equals(CleanupStep.StepKind.UpdateNotification))
            {
                StatusReporter.Report(Step, "repair on updatenotif over", true, null);
                return;
            }
        }
        else
        {
            // Checked only when neither repair nor impersonation is set. With no mode set at all,
            // a trackable kind makes Perform return without doing anything.
            if (AppConfig.Instance().isProtect())
            {
                StatusReporter.Report(Step, "on protect", false, null);
                updateHandlers[kind].Invoke(Tracker.Instance());
                if (kind.Equals(CleanupStep.StepKind.Update))
                {
                    StatusReporter.Report(Step, "protect on update stop", true, null);
                    return;
                }
                if (kind.Equals(CleanupStep.StepKind.Install))
                {
                    StatusReporter.Report(Step, "protect on install stop", true, null);
                    return;
                }
                if (kind.Equals(CleanupStep.StepKind.UpdateNotification))
                {
                    StatusReporter.Report(Step, "protect on update notification stop", true, null);
                    return;
                }
            }
        }
    }
    [Serializable]
    private sealed partial class StepHandlerCache
    {
        public static CleanupStep.StepAction installHandlerZero;
        public static CleanupStep.StepAction installHandlerOne;
        public static CleanupStep.StepAction installHandlerTwo;
        public static CleanupStep.StepAction updateHandlerZero;
        public static CleanupStep.StepAction updateHandlerOne;
        public static CleanupStep.StepAction updateHandlerTwo;
        /// <summary>
        /// The single target object behind all six cached delegates. Its methods keep no state of
        /// their own.
        /// </summary>
        public static readonly CleanupStep.StepHandlerCache Instance = new CleanupStep.StepHandlerCache();
        public StepHandlerCache() {
        }
        // Each handler sends its kind through the tracker.
        internal void RunInstallZero(Tracker tracker) {
            tracker.TraceEntry(nameof(CleanupStep.StepKind.Install), null, null);
        }
        internal void RunInstallOne(Tracker tracker) {
            tracker.TraceEntry(nameof(CleanupStep.StepKind.UpdateNotification), null, null);
        }
        internal void RunInstallTwo(Tracker tracker) {
            tracker.TraceEntry(nameof(CleanupStep.StepKind.Update), null, null);
        }
        internal void RunUpdateZero(Tracker tracker) {
            tracker.TraceEntry(nameof(CleanupStep.StepKind.Install), null, null);
        }
        internal void RunUpdateOne(Tracker tracker) {
            tracker.TraceEntry(nameof(CleanupStep.StepKind.UpdateNotification), null, null);
        }
        internal void RunUpdateTwo(Tracker tracker) {
            tracker.TraceEntry(nameof(CleanupStep.StepKind.Update), null, null);
        }
    }
    /// <summary>
    /// Declared order gives Install 0 through Normal 6. The first three are the keys of both
    /// handler maps, and the next two select folder cleanup in Perform.
    /// </summary>
    internal enum StepKind
    {
        Install,
        UpdateNotification,
        Update,
        CleanUpDataFolderOnlyInitialCleaningFolder,
        CleanUpAllFolders,
        purge,
        Normal
    }
    /// <summary>
    /// Signature that every handler in both maps must match; Perform passes it the tracker
    /// singleton.
    /// </summary>
    private delegate void StepAction(Tracker tracker);
}
