using System;
using System.IO;

// Steps of the uninstall list. Each reports through StatusReporter and wraps a failure in
// InstallStepException, like the other steps.

/// <summary>Stops the processes that would block the removal, before the program's own are killed.</summary>
internal sealed class StopBlockingProcessesStep : IInstallStep
{
    public string Step
    {
        get
        {
            return nameof(StopBlockingProcessesStep);
        }
    }

    public void Perform()
    {
        try
        {
            Logger.StopBlockingProcesses(Step);
        }
        catch (Exception ex)
        {
            throw new InstallStepException(ex.Message, Step, ex);
        }
    }
}

/// <summary>
/// Removes the service and its folder (DirectoryCleanupStep's service-removal branch) and the
/// configuration key that InstallRegistry.HasBlockingServices looks for.
/// </summary>
internal sealed class ServiceRemovalStep : IInstallStep
{
    private readonly string folder;

    public ServiceRemovalStep(string path)
    {
        folder = path;
    }

    public string Step
    {
        get
        {
            return nameof(ServiceRemovalStep);
        }
    }

    public void Perform()
    {
        StatusReporter.Report(Step, folder, false);
        try
        {
            new DirectoryCleanupStep(folder, string.Empty).Perform();
            InstallRegistry.DeleteLocalSubKeyTree();
            StatusReporter.Report(Step, folder, true);
        }
        catch (Exception ex)
        {
            throw new InstallStepException(ex.Message, Step, ex);
        }
    }
}

/// <summary>Deletes the file fileName in the folder resource (renamed instead when it is locked).</summary>
internal sealed class FileRemovalStep : IInstallStep
{
    private readonly string path;

    public FileRemovalStep(string resource, string fileName)
    {
        path = Path.Combine(resource, fileName);
    }

    public string Step
    {
        get
        {
            return nameof(FileRemovalStep);
        }
    }

    public void Perform()
    {
        StatusReporter.Report(Step, path, false);
        try
        {
            bool deleted = FileDeleter.DeleteFile(path);
            StatusReporter.Report(Step, path + " " + deleted, true);
        }
        catch (Exception ex)
        {
            throw new InstallStepException(ex.Message, Step, ex);
        }
    }
}

/// <summary>Deletes the desktop item.</summary>
internal sealed class DesktopItemRemovalStep : IInstallStep
{
    public string Step
    {
        get
        {
            return nameof(DesktopItemRemovalStep);
        }
    }

    public void Perform()
    {
        StatusReporter.Report(Step, AppPaths.GetDesktopItemPath(), false);
        try
        {
            AppPaths.DeleteDesktopItem();
            StatusReporter.Report(Step, AppPaths.GetDesktopItemPath(), true);
        }
        catch (Exception ex)
        {
            throw new InstallStepException(ex.Message, Step, ex);
        }
    }
}

/// <summary>
/// When enabled, removes the product's uninstall entries from the hive the session works in (the
/// same IsUserMode split as ServiceToggleStep).
/// </summary>
internal sealed class RegistrationRemovalStep : IInstallStep
{
    private readonly bool enable;

    public RegistrationRemovalStep(bool enable)
    {
        this.enable = enable;
    }

    public string Step
    {
        get
        {
            return nameof(RegistrationRemovalStep);
        }
    }

    public void Perform()
    {
        StatusReporter.Report(Step, enable.ToString(), false);
        try
        {
            if (enable)
            {
                string removed = AppConfig.Instance().IsUserMode() ? InstallRegistry.RemoveUserRegistrations() : InstallRegistry.RemoveLocalRegistrations();
                StatusReporter.Report(Step, removed, true);
            }
        }
        catch (Exception ex)
        {
            throw new InstallStepException(ex.Message, Step, ex);
        }
    }
}

/// <summary>Deletes the temporary work folder.</summary>
internal sealed class CleanupTempStep : IInstallStep
{
    public string Step
    {
        get
        {
            return nameof(CleanupTempStep);
        }
    }

    public void Perform()
    {
        StatusReporter.Report(Step, AppPaths.GetTempWorkPath(), false);
        try
        {
            Logger.DeleteDirectoryForce(AppPaths.GetTempWorkPath());
            StatusReporter.Report(Step, AppPaths.GetTempWorkPath(), true);
        }
        catch (Exception ex)
        {
            throw new InstallStepException(ex.Message, Step, ex);
        }
    }
}

/// <summary>The last step: removes the product folder when the program was installed.</summary>
internal sealed class ProductFolderRemovalStep : IInstallStep
{
    private readonly string folder;
    private readonly bool remove;

    public ProductFolderRemovalStep(string folder, bool flag)
    {
        this.folder = folder;
        remove = flag;
    }

    public string Step
    {
        get
        {
            return nameof(ProductFolderRemovalStep);
        }
    }

    public void Perform()
    {
        StatusReporter.Report(Step, folder, false);
        try
        {
            if (remove)
            {
                Logger.DeleteDirectoryForce(folder);
            }
            StatusReporter.Report(Step, folder + " " + remove, true);
        }
        catch (Exception ex)
        {
            throw new InstallStepException(ex.Message, Step, ex);
        }
    }
}
