using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;

internal sealed partial class Bootstrap2
{
    /// <summary>
    /// Arguments embedded in the executable take priority over the real command line, and any error
    /// falls back to the real one.
    /// </summary>
    internal static string[] GetArgs()
    {
        string allArgs = string.Empty;
        string[] cleanedArgs = new string[] { };
        
        try
        {
            var processPath = GetExecutablePathByProcessId(Process.GetCurrentProcess().Id);
            Logger.Log("Process Path:" + processPath);

            if (!string.IsNullOrEmpty(processPath) && File.Exists(processPath))
            {
                // A value stored under "CmdLine" comes first; the data after the trailing marker
                // is read only when that is empty.
                allArgs = resourceReader.GetMultiLanguage(processPath, "CmdLine")?.Trim();
                

                if (String.IsNullOrEmpty(allArgs) && HasTrailingMarker(processPath))
                {
                    using (var stream = File.OpenRead(processPath))
                    {
                        // NUL bytes are stripped from the data after the marker before it is
                        // split.
                        allArgs = ReadTrailingData(stream).Replace("\0", string.Empty);
                    }
                }

                // Splitting on single spaces means quoted arguments that contain spaces are broken
                // apart.
                if(!String.IsNullOrEmpty(allArgs))
                    cleanedArgs = allArgs.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
        catch(Exception ex)
        {
            System.Diagnostics.Trace.TraceError(ex.Message);
        }
        
        if (cleanedArgs.Length > 0)
            return cleanedArgs;

        return Environment.GetCommandLineArgs();
    }

    /// <summary>
    /// Looks for the marker name in the last 1024 bytes of the file.
    /// </summary>
    static bool HasTrailingMarker(string filePath)
    {
        try
        {
            using (var stream = File.OpenRead(filePath))
            {
                // On a file shorter than 1024 bytes the seek throws, the error is logged and the
                // result is false.
                stream.Seek(-1024, SeekOrigin.End);
                var endBufSize = 1024;
                var endBuf = new byte[endBufSize];
                stream.Read(endBuf, 0, endBuf.Length);
                var endBufString = Encoding.ASCII.GetString(endBuf);

                return endBufString.Contains("7zInstall.bat");
            }
        }
        catch(Exception ex)
        {
            System.Diagnostics.Trace.TraceError("Failed to find File is Single File Archive Format. ", ex);
        }
        
        return false;
    }

    static string GetExecutablePathByProcessId(int processId)
    {
        try
        {
            // The query asks for the executable path of this process id through WMI; the first
            // non-empty path wins.
            using (var searcher = new ManagementObjectSearcher(string.Format("SELECT ProcessId, ExecutablePath, CommandLine FROM Win32_Process WHERE ProcessId = {0}", processId)))
            using (var items = searcher.Get())
            {
                foreach (ManagementObject item in items)
                {
                    using (item)
                    {
                        var fileName = item["ExecutablePath"]?.ToString();
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            return fileName;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceError("Failed to find File Path of the Process, ProcssID:" + ex.Message);
        }
        return null;
    }

    /// <summary>
    /// Scans backwards from the end for the marker name, then returns all bytes after it as ASCII.
    /// Returns null if the marker is missing, or an empty string on error.
    /// </summary>
    private static string ReadTrailingData(Stream stream)
    {
        string command = string.Empty;

        try
        {
            stream.Seek(0, SeekOrigin.End);

            // Offset from the end: -1 is the last byte and it goes down with every byte read.
            long i = -1;
            bool trailerFound = false;
            var lastByteRead = new byte[1];

            var trailerString = "7zInstall.bat";
            char[] charArray = trailerString.ToCharArray();
            Array.Reverse(charArray);
            // Reading backwards meets the marker's bytes in reverse order, so the pattern is
            // reversed to match.
            string reversedString = new string(charArray);

            var trailerBytes = Encoding.ASCII.GetBytes(reversedString);

            do
            {
                if (-i >= stream.Length)
                {
                    break;
                }
                stream.Seek(i, SeekOrigin.End);
                stream.Read(lastByteRead, 0, 1);
                i--;

                if (lastByteRead[0] == trailerBytes[0])
                {
                    trailerFound = true;
                    int match = 1;

                    for (int iT = 1; iT < trailerBytes.Length; iT++)
                    {
                        stream.Seek(i, SeekOrigin.End);
                        stream.Read(lastByteRead, 0, 1);
                        i--;
                        if (lastByteRead[0] == trailerBytes[iT])
                        {
                            match++;
                        }
                        else
                        {
                            trailerFound = false;
                            break;
                        }
                    }

                    if (trailerFound && match == trailerBytes.Length)
                        break;
                }
            } while (-i < stream.Length);

            if (!trailerFound)
                return null;

            // After the match the position is just before the marker's first byte, so skipping the
            // marker length minus one plus the byte already passed lands right after the marker.
            stream.Seek(trailerBytes.Length - 1, SeekOrigin.Current);

            var bytes = new List<byte>();
            // This using block disposes the stream the caller passed in.
            using (Stream sourceStream = stream)
            {
                byte[] byteArray = new byte[1024];
                int bytesRead;
                while ((bytesRead = sourceStream.Read(byteArray, 0, byteArray.Length)) > 0)
                {
                    for (int iB=0; iB<bytesRead; iB++)
                    {
                        bytes.Add(byteArray[iB]);
                    }
                }
            }

            command = Encoding.ASCII.GetString(bytes.ToArray());
        }
        catch(Exception ex)
        {
            System.Diagnostics.Trace.TraceError("Failed to find File Path of the Process, ProcssID:" + ex.Message);
        }
        return command;
    }
}
