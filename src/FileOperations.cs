using System;
using System.Diagnostics;
using System.IO;

public sealed class FileOperations : IFileOperations
{
    /// <summary>Checks if a file exists. This won't throw and will check for null.</summary>
    /// <param name="filePath">The file path.</param>
    public Boolean FileExists(string filePath) 
    {
        // Null or empty paths give false without touching the file system.
        if (String.IsNullOrEmpty(filePath))
            return false;

        try
        {
            return System.IO.File.Exists(filePath);
        }
        catch (Exception ex)
        {
            Trace.WriteLine("Failed DoesFileExists " + ex.Message);
            return false;
        }
    }

    /// <summary>Deletes a file (if it exists)</summary>
    /// <param name="filePath">The file path.</param>
    public Boolean DeleteFile(string filePath)
    {
        // The FileInfo constructor throws on a null or invalid path, since there is no guard
        // before it.
        FileInfo fileInfo = new FileInfo(filePath);
        // A missing file counts as deleted.
        if (!fileInfo.Exists)
            return true;

        // remove hidden\readonly properties from file
        try
        {
            // Read-only files cannot be deleted, so their attributes are reset first. If that
            // fails, the delete is still tried.
            fileInfo.Attributes = FileAttributes.Normal;
        }
        catch (Exception ex)
        {
            Trace.WriteLine("Failed setting attributes of file "+ ex.Message);
        }
        // delete file
        try
        {
            fileInfo.Delete();
            return true;
        }
        catch (Exception ex)
        {
            Trace.WriteLine("Failed to Delete file. Need to check deletion on reboot. " + ex.Message);
        }
        // False means the file is still there after a failed delete.
        return false;
    }
}
