using System;

/// <summary>
/// A failed install or uninstall step. The runner catches it, logs its code and message and runs
/// the failure cleanup. The step's name is kept as the exception's Source.
/// </summary>
internal sealed class InstallStepException : Exception
{
    private readonly int? code;

    public InstallStepException(string message, string step, Exception inner)
        : base(message, inner)
    {
        Source = step;
    }

    /// <summary>A step whose process ended with an exit code other than 0.</summary>
    public InstallStepException(string message, string step, int code)
        : base(message)
    {
        Source = step;
        this.code = code;
    }

    /// <summary>The exit code of the failed process, or null when the step did not end with one.</summary>
    public int? GetExceptionCode()
    {
        return code;
    }
}
