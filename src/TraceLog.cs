using System;
using System.Diagnostics;

/// <summary>
/// Every line carries the same fixed prefix so these entries can be told apart from other trace
/// output.
/// </summary>
internal sealed class TraceLog
{
    public static void LogException(String message, Exception e)
    {
        Trace.WriteLine("[x64_v_3.7.4] " + message + ", Exception: " + e.Message);
    }
    public static void LogMessage(String message)
    {
        Trace.WriteLine("[x64_v_3.7.4] " + message);
    }
    public static void LogKeyValue(String message, String message2)
    {
        Trace.WriteLine("[x64_v_3.7.4] " + message + " " + message2);
    }
}
