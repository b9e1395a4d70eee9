using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

/// <summary>Locale helpers.</summary>
internal static class gw
{
    /// <summary>The language part of a locale such as "fr-FR".</summary>
    internal static string aoi(string locale)
    {
        return locale.Split('-', '_')[0];
    }
}

/// <summary>Registry helpers.</summary>
internal static class RegistryUtil
{
    /// <summary>Copies the values of the source key into the target key, then closes both.</summary>
    internal static void ic(RegistryKey sourceKey, RegistryKey targetKey)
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
    internal static string ic(RegistryKey key, string valueName)
    {
        return key.GetValue(valueName)?.ToString() ?? string.Empty;
    }
}

/// <summary>MD5 over the UTF-8 bytes of a text.</summary>
internal sealed class Md5Hasher
{
    private byte[] digest;

    internal void aiv(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            digest = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
        }
    }

    internal byte[] aiw()
    {
        return digest;
    }
}

/// <summary>shell32's file operation, used to rename a file that is in use.</summary>
internal static class gc
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct gd
    {
        public IntPtr aln;
        public uint alo;
        public IntPtr alp;
        public IntPtr alq;
        public ushort? alr;
        public int als;
        public IntPtr alt;
        public string alu;
    }

    internal sealed class ge
    {
        /// <summary>The operation's flags: no confirmation, no error UI, silent.</summary>
        internal ushort? alw()
        {
            return 0x0010 | 0x0400 | 0x0004;
        }
    }

    [DllImport("shell32.dll", EntryPoint = "SHFileOperationW", CharSet = CharSet.Unicode)]
    private static extern int SHFileOperation(ref SHFILEOPSTRUCT operation);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct SHFILEOPSTRUCT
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
    internal static int alm(ref gd operation)
    {
        SHFILEOPSTRUCT native = new SHFILEOPSTRUCT
        {
            hwnd = operation.aln,
            wFunc = operation.alo,
            pFrom = operation.alp,
            pTo = operation.alq,
            fFlags = operation.alr ?? 0,
            hNameMappings = operation.alt,
            lpszProgressTitle = operation.alu
        };
        int result = SHFileOperation(ref native);
        operation.als = native.fAnyOperationsAborted;
        return result;
    }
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
