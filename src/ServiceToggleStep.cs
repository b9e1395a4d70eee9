/*
 * Ensures or resets registry markers for either the current user or the local machine, depending
 * on the config's user mode. The enable flag chooses between ensuring the markers and resetting
 * the flag. The same flag also chooses the step name and the product tag in the completion
 * message.
 */
using System;

internal sealed class ServiceToggleStep : IInstallStep
{
    private bool enable;
    public ServiceToggleStep(bool enable) {
        this.enable = enable;
    }
    public string Step {
        get {
            if (!enable) {
                return "registerExtensionsCG";
            }
            return "registerExtensionsCEE";
        }
    }
    public void Perform() {
        StatusReporter.Report(Step, "Starting registering extensions", false, null);
        try {
            // User mode selects the per-user registry calls; otherwise the machine-wide calls are
            // used.
            if (AppConfig.Instance().IsUserMode()) {
                if (enable) {
                    InstallRegistry.EnsureUserMarkers();
                } else {
                    InstallRegistry.ResetUserFlag();
                }
            } else if (enable) {
                InstallRegistry.EnsureLocalMarkers();
            } else {
                InstallRegistry.ResetLocalFlag();
            }
            StatusReporter.Report(Step, String.Format("Completed registering extensions for {0}", (enable ? "CEE" : "CG")), true, null);
        } catch (Exception ex) {
            // The completion report is sent only if the registry call succeeds; any failure is
            // rethrown under the step name.
            throw new InstallStepException(ex.Message, Step, ex);
        }
    }
}
