using System;
using System.Runtime.InteropServices;

/// <summary>
/// Reads a named string from a file's version resource through the Windows version API.
/// </summary>
internal sealed class EmbeddedResourceReader
{
    private readonly IFileOperations fileOperations;

    internal EmbeddedResourceReader(IFileOperations fileOperations)
    {
        this.fileOperations = fileOperations;
    }

    /// <summary>
    /// The value named name in the first language of the file's version resource that has it, or
    /// null when the file, the resource or the value is missing.
    /// </summary>
    internal string GetMultiLanguage(string filePath, string name)
    {
        if (!fileOperations.FileExists(filePath))
        {
            return null;
        }
        int handle;
        int size = GetFileVersionInfoSize(filePath, out handle);
        if (size == 0)
        {
            return null;
        }
        IntPtr data = Marshal.AllocHGlobal(size);
        try
        {
            return GetFirstValue(filePath, size, data, name);
        }
        finally
        {
            Marshal.FreeHGlobal(data);
        }
    }

    private static string GetFirstValue(string filePath, int size, IntPtr data, string name)
    {
        IntPtr pointer;
        uint length;
        if (!GetFileVersionInfo(filePath, 0, size, data) || !VerQueryValue(data, @"\VarFileInfo\Translation", out pointer, out length))
        {
            return null;
        }
        for (int offset = 0; offset + 4 <= length; offset += 4)
        {
            int language = Marshal.ReadInt16(pointer, offset) & 0xFFFF;
            int codePage = Marshal.ReadInt16(pointer, offset + 2) & 0xFFFF;
            IntPtr value;
            uint valueLength;
            string query = string.Format(@"\StringFileInfo\{0:X4}{1:X4}\{2}", language, codePage, name);
            if (VerQueryValue(data, query, out value, out valueLength) && valueLength > 0)
            {
                return Marshal.PtrToStringUni(value);
            }
        }
        return null;
    }

    [DllImport("version.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern int GetFileVersionInfoSize(string fileName, out int handle);

    [DllImport("version.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool GetFileVersionInfo(string fileName, int handle, int size, IntPtr data);

    [DllImport("version.dll", CharSet = CharSet.Unicode)]
    private static extern bool VerQueryValue(IntPtr block, string subBlock, out IntPtr buffer, out uint length);
}
