/*
 * Static helpers that write one-line Trace messages prefixed Error, Info or Value; the error form
 * adds only the exception's message.
 */
using System;
using System.Diagnostics;

internal sealed partial class Logger
{
    public static void Log(string message, Exception ex)
    {
        Trace.WriteLine("Error: " + message + " Exception: " + ex.Message);
    }

    public static void Log(string message)
    {
        Trace.WriteLine("Info: " + message);
    }

    public static void LogKeyValue(string key, string value)
    {
        Trace.WriteLine("Value: " + key + " = " + value);
    }
}
