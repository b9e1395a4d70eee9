/*
 * Runs the install steps built from the command-line arguments in order and records the outcome as
 * a count in AttemptCounter. Success stores 0. A failed step or any other exception is logged and
 * sent to the client interface, followed by a cleanup of the data folder, and stores 1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal abstract partial class InstallerRunnerBase
{
    internal Int32 Run(string[] args)
    {
        string exceptionMsg;
        // Built outside the try, so an exception while creating the steps reaches the caller
        // instead of the handlers below.
        List<IInstallStep> steps = CreateSteps(args);
        string errMsg;
        try
        {
            foreach (var step in steps)
            {
                step.Perform();
            }

            AttemptCounter.SetCount(0);
        }
        catch (InstallStepException pexe)
        {
            errMsg = "Process Step Failed. Error: (" + pexe.GetExceptionCode() + ") " + pexe.Message + "\n" + pexe.ToString();
            Trace.TraceError(errMsg);
            InstallerSession.Current().GetClientInterface().SetLogMessages(errMsg);

            new CleanupStep(CleanupStep.StepKind.CleanUpDataFolderOnlyInitialCleaningFolder).Perform();
            AttemptCounter.SetCount(1);
        }
        catch (Exception ex)
        {
            exceptionMsg = "Navigation Failed. Error: " + ex.Message + "\n" + ex.ToString();
            InstallerSession.Current().GetClientInterface().SetLogMessages(exceptionMsg);

            new CleanupStep(CleanupStep.StepKind.CleanUpDataFolderOnlyInitialCleaningFolder).Perform();
            Trace.TraceError(ex.Message);
            AttemptCounter.SetCount(1);
        }

        return AttemptCounter.GetCount();
    }
}
