using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

/// <summary>Locale helpers.</summary>
internal static class LocaleHelper
{
    /// <summary>The language part of a locale such as "fr-FR".</summary>
    internal static string GetLanguage(string locale)
    {
        return locale.Split('-', '_')[0];
    }
}

/// <summary>Registry helpers.</summary>
internal static class RegistryUtil
{
    /// <summary>Copies the values of the source key into the target key, then closes both.</summary>
    internal static void CopyValues(RegistryKey sourceKey, RegistryKey targetKey)
    {
        using (sourceKey)
        using (targetKey)
        {
            if (sourceKey == null || targetKey == null)
            {
                return;
            }
            foreach (string name in sourceKey.GetValueNames())
            {
                targetKey.SetValue(name, sourceKey.GetValue(name), sourceKey.GetValueKind(name));
            }
        }
    }

    /// <summary>The value as text, or an empty string when it is missing.</summary>
    internal static string ReadString(RegistryKey key, string valueName)
    {
        return key.GetValue(valueName)?.ToString() ?? string.Empty;
    }
}

/// <summary>shell32's file operation, used to rename a file that is in use.</summary>
internal static class Shell32
{
    /// <summary>The operation's flags: no confirmation, no error UI, silent.</summary>
    internal const ushort SilentFlags = 0x0010 | 0x0400 | 0x0004;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct SHFILEOPSTRUCT
    {
        public IntPtr hwnd;
        public uint wFunc;
        public IntPtr pFrom;
        public IntPtr pTo;
        public ushort fFlags;
        public int fAnyOperationsAborted;
        public IntPtr hNameMappings;
        public string lpszProgressTitle;
    }

    /// <summary>Runs the operation; 0 is success.</summary>
    [DllImport("shell32.dll", EntryPoint = "SHFileOperationW", CharSet = CharSet.Unicode)]
    internal static extern int SHFileOperation(ref SHFILEOPSTRUCT operation);
}

/// <summary>A log file listener that starts each line with the time.</summary>
internal sealed class TimestampTraceListener : TextWriterTraceListener
{
    internal TimestampTraceListener(StreamWriter writer) : base(writer)
    {
    }

    public override void WriteLine(string message)
    {
        base.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message);
    }
}

/// <summary>Logs what nothing else catches.</summary>
internal static class GlobalExceptionHandler
{
    internal static void RegisterHandlers()
    {
        AppDomain.CurrentDomain.UnhandledException += (sender, e) => Logger.Log(e.ExceptionObject.ToString());
        System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (sender, e) =>
        {
            Logger.Log(e.Exception.Message, e.Exception);
            e.SetObserved();
        };
    }
}
