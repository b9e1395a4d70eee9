/// <summary>
/// Named unit of install work; InstallerRunnerBase.Run calls Perform on each step in list order.
/// </summary>
internal interface IInstallStep
{
    void Perform();
    string Step { get; }
}
