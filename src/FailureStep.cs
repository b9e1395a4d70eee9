/*
 * Runs one fixed command whose argument is formatted from the second, first and third inputs, and
 * waits for it to finish.
 */
using System;

internal sealed class FailureStep : ProcessStepBase
{
    public FailureStep(string first, string second, string third, string fourth) : base(StringTable.Get(1948857078), new string[]{String.Format(StringTable.Get(1948847888), second, first, third)}) {
        wait(true);
    }
}
