using System;
using System.Diagnostics;

/// <summary>
/// A step that starts a program with its arguments: hidden unless silently(false), and waited for
/// when wait(true). A start failure, or an exit code other than 0 when waited for, is an
/// InstallStepException.
/// </summary>
internal class ProcessStepBase : IInstallStep
{
    protected string file;
    protected string[] arguments;
    private bool waitForExit;
    private bool hidden = true;
    private string stepName;

    public ProcessStepBase(string file, string[] args)
    {
        this.file = file;
        // Null arguments become an empty array, so the joined command line is "".
        arguments = args ?? new string[0];
        stepName = GetType().Name;
    }

    public string Step
    {
        get
        {
            return stepName;
        }
    }

    public void wait(bool value)
    {
        waitForExit = value;
    }

    public void silently(bool value)
    {
        hidden = value;
    }

    public void name(string value)
    {
        stepName = value;
    }

    public virtual void Perform()
    {
        // Arguments are joined with single spaces and not quoted, so an argument containing a
        // space must carry its own quotes.
        string commandLine = string.Join(" ", arguments);
        StatusReporter.Report(Step, file + " " + commandLine, false);
        int exitCode;
        try
        {
            using (Process process = new Process())
            {
                process.StartInfo.FileName = file;
                process.StartInfo.Arguments = commandLine;
                // CreateNoWindow takes effect only when UseShellExecute is false.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = hidden;
                process.StartInfo.WindowStyle = hidden ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal;
                process.Start();
                // Without waiting, success is reported right after the start and the exit code is
                // never read.
                if (!waitForExit)
                {
                    StatusReporter.Report(Step, file, true);
                    return;
                }
                process.WaitForExit();
                // ExitCode is read inside the using block because it cannot be read once the
                // process is disposed.
                exitCode = process.ExitCode;
            }
        }
        catch (Exception ex)
        {
            throw new InstallStepException(ex.Message, Step, ex);
        }
        StatusReporter.Report(Step, file + " " + exitCode, true);
        // Thrown outside the try, so the catch above does not wrap it again and the exit code is
        // kept.
        if (exitCode != 0)
        {
            throw new InstallStepException(file + " " + exitCode, Step, exitCode);
        }
    }
}
