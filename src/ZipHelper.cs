/*
 * Thin helpers over SharpZipLib. They set and read the library-wide default code page for entry
 * names, test an archive's integrity, and extract file entries into a target folder. Extraction
 * skips entries that would land outside the target or under an excluded folder name. Existing
 * files are deleted and rewritten.
 */
using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

public static class ZipHelper
{
    /// <summary>
    /// Process-wide setting: it changes how every later ZipFile in the process decodes entry names.
    /// </summary>
    public static void SetDefaultCodePage(int codePage) {
        ZipConstants.DefaultCodePage = codePage;
    }
    public static int GetDefaultCodePage() {
        return ZipConstants.DefaultCodePage;
    }
    /// <summary>
    /// Returns false on any exception, such as a missing file, an unreadable archive or a wrong
    /// password. Passing true tests entry data as well as headers.
    /// </summary>
    public static bool TestArchive(string archivePath, string password)
    {
        try
        {
            using(ZipFile zip = new ZipFile(archivePath)){ if (!String.IsNullOrEmpty(password))
            {
                zip.Password = password;
            }
            return zip.TestArchive(true); }
        }
        catch
        {
            return false;
        }
    }
    public static void ExtractArchive(string archivePath, string password, string targetDirectory, string excludedFolder)
    {
        ZipFile zip = null;
        try
        {

            // Opened over a stream. The finally block sets IsStreamOwner so that Close also
            // releases the file.
            zip = new ZipFile(File.OpenRead(archivePath));
            if (!String.IsNullOrEmpty(password))
            {
                zip.Password = password;
            }
            foreach (ZipEntry entry in zip)
            {
                if (entry.IsFile)
                {
                    String outputPath, outputDirectory;
                    FileStream output;
                    string entryName = entry.Name;
                    byte[] buffer = new byte[4096];
                    Stream input = zip.GetInputStream(entry);
                    // GetFullPath resolves ".." segments. With target C:\out, the entry "..\x.txt"
                    // becomes C:\x.txt and fails the prefix check below.
                    outputPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(targetDirectory, entryName));
                    outputDirectory = System.IO.Path.GetDirectoryName(outputPath);
                    // An entry that would land outside the target folder is skipped.
                    if (!outputPath.StartsWith(System.IO.Path.GetFullPath(targetDirectory).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar))
                    {
                        continue;
                    }
                    // Substring match on the output directory. Excluding "cache" also skips a
                    // folder named "mycache2".
                    if (excludedFolder == null || !outputDirectory.Contains(excludedFolder))
                    {
                        if (outputDirectory.Length > 0)
                        {
                            Directory.CreateDirectory(outputDirectory);
                        }

                        // The old file is removed first, so File.Create always starts from an
                        // empty file.
                        FileDeleter.DeleteFile(outputPath);
                        output = File.Create(outputPath);
                        using(output)
                        {
                        StreamUtils.Copy(input, output, buffer);
                        }
                    }
                }
            }
        }
        finally
        {
            if (zip != null)
            {
                // Set just before Close so that closing the archive also closes the underlying
                // file stream, even after a failure.
                zip.IsStreamOwner = true;
                zip.Close();
            }
        }
    }
}
