using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

abstract internal partial class CommandRunner
{
    /// <summary>
    /// Runs every task in order and stops at the first exception; on failure a trace file is saved
    /// and application data removed before exiting with 1.
    /// </summary>
    internal int Execute(string[] args)
    {
        var tasks = GetParallelTasks(args);
        try
        {
            foreach (var parallelTask in tasks)
                parallelTask.Perform();
            // ExitStatus.Exit is called inside the try, so anything it throws is treated as an
            // installation failure.
            ExitStatus.Exit(0);
        }
        catch (CommandException ex)
        {
            var message = "Installation Error: " + ex.TaskName() + " - " + ex.Message + "\n" + ex.ToString();
            Trace.TraceError(message);
            Diagnostics2.GetInstance().SettingsService().CreateAndSaveTraceFile(message);
            new ExitHandler(ExitHandler.ExitKind.REMOVE_APP_DATA).Perform();
            ExitStatus.Exit(1);
        }
        catch (Exception ex)
        {
            var message = "Installation Error: " + ex.Message + "\n" + ex.ToString();
            Diagnostics2.GetInstance().SettingsService().CreateAndSaveTraceFile(message);
            new ExitHandler(ExitHandler.ExitKind.REMOVE_APP_DATA).Perform();
            Trace.TraceError(ex.Message);
            ExitStatus.Exit(1);
        }
        // The returned code is whatever ExitStatus holds after Exit was called.
        return ExitStatus.GetExitCode();
    }
}

internal sealed class CommandLineReader
{
    /// <summary>
    /// Prefers arguments stored after the separator marker in the file named by the process command
    /// line, and falls back to the normal arguments when that yields nothing.
    /// </summary>
    internal static string[] GetCommandLineArguments()
    {
        string commandLine, lineForParsing = string.Empty;
        string[] args = new string[] { };
        int pid = Process.GetCurrentProcess().Id;
        try
        {
            commandLine = CommandLineReader.getCurrentCommandLine(pid);

            TraceLog.LogMessage("Command line from internal method is: " + commandLine);
            // The process's executable path, so the file can be opened for its embedded arguments.
            if (!string.IsNullOrEmpty(commandLine) && File.Exists(commandLine))
            {
                var result = _getCommand_from_PEB(commandLine);
                if (result)
                {
                    TraceLog.LogMessage("- Parsing the command line from PEB -");
                    using (var stream = File.OpenRead(commandLine))
                    {
                        lineForParsing = GetStringAfter_FIELD_WITH_COMMAND_LINE_IN_PE(stream);
                        if (!string.IsNullOrEmpty(lineForParsing))
                        {
                            lineForParsing = lineForParsing.Replace("##FIELD_RECORD_SEPARATOR_COMMAND_NAME_IN_PE##", string.Empty);
                            // Splitting on spaces alone means quoted arguments containing spaces
                            // are broken into several entries.
                            args = lineForParsing.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        }
                    }
                }
                else TraceLog.LogMessage("! - !\n");
            }
        }
        catch (Exception ex)
        {
            Trace.TraceError("_Error with getArguments: " + ex.Message + "\n");
        }
        return (args.Length != 0) ? args : System.Environment.GetCommandLineArgs();
    }

    private static string getCurrentCommandLine(int pid)
    {
        try
        {
            // WMI returns a null ExecutablePath for processes it cannot read, so null is skipped
            // rather than returned.
            using (var searcher = new ManagementObjectSearcher(String.Format("select ExecutablePath from Win32_Process where ProcessId = {0}", pid)))
            using (var objects = searcher.Get())
            {
                foreach (var @object in objects)
                {
                    var commandLine = @object["ExecutablePath"]?.ToString();
                    if (!string.IsNullOrEmpty(commandLine)) return commandLine;
                }
            }
        }
        catch (Exception ex)
        {
            Trace.TraceError("_Error with stringAfter: " + ex.Message);
        }
        return null;
    }
    /// <summary>
    /// Scans the file backwards from its end for the reversed marker and returns the ASCII text
    /// that follows the last occurrence; null if absent, empty on error.
    /// </summary>
    private static string GetStringAfter_FIELD_WITH_COMMAND_LINE_IN_PE(Stream stream)
    {
        long position;
        byte[] buffer;
        bool foundFieldName;
        byte[] buffer1;
        int matches, bytesRead;
        Stream stream1;
        byte[] buffer2;

        string result = String.Empty;
        try
        {
            stream.Seek(0, SeekOrigin.End);
            position = -1;
            foundFieldName = false;
            buffer1 = new byte[1];

            //Reverse "FIELD_WITH_COMMAND_LINE_IN_PE" to read the file reversed
            char[] charsForReverse = "##FIELD_RECORD_SEPARATOR_COMMAND_NAME_IN_PE##".ToCharArray();
            Array.Reverse(charsForReverse);
            buffer = Encoding.ASCII.GetBytes(charsForReverse);

            //loop for search the pattern (buffer)
            do
            {
                // position is a negative offset from the end, so -position is the count of bytes
                // already read.
                if (-position >= stream.Length)//if the has no more bytes for reading
                    break;//then we break the loop, that will cause the foundFieldName = False

                stream.Seek(position, SeekOrigin.End);
                stream.Read(buffer1, 0, 1);
                position--;

                //first we search the first character of the pattern string, if we find it
                //then we try to find the rest (that is why we used loop wit bytes arrays)
                //if we dont find or fail unmatch we re-try searching from the beginning
                if (buffer1[0] == buffer[0])
                {
                    foundFieldName = true;
                    matches = 1;

                    //well this loop works until the end of the buffer not unmatch character or until has find all chars in buffer
                    for (int i = 1; i < buffer.Length; i++)
                    {
                        // After a partial match the scan resumes past the mismatched byte, so a
                        // marker overlapping an earlier partial match can be missed.
                        stream.Seek(position, SeekOrigin.End);
                        stream.Read(buffer1, 0, 1);
                        position--;

                        if (buffer1[0] == buffer[i]) matches++;
                        else
                        {
                            foundFieldName = false;
                            break;
                        }
                    }
                    //if all assuccessfully then the loop stops
                    if (foundFieldName && matches == buffer.Length)
                        break;
                }
                //if has readed availability then the algo goes again from the beguinning
            } while (-position < stream.Length);

            if (!foundFieldName) return null;

            // Each read moved the stream one byte forward while position pointed one before, so
            // after the last match the stream sits just past the marker's first character;
            // skipping Length-1 bytes lands right after the marker.
            stream.Seek(buffer.Length - 1, SeekOrigin.Current);

            //read arguments after FIELD_COMMAND_ARGS
            //read it and convert it to string for separating it (by space) in an array of string
            //this converted into char array

            List<Byte> byteList = new List<Byte>();

            // Disposing stream1 closes the caller's stream, so the caller's using block disposes
            // it a second time.
            using (stream1 = stream)
            {
                buffer2 = new byte[1024];
                while ((bytesRead = stream1.Read(buffer2, 0, buffer2.Length)) > 0)
                {
                    for (int i = 0; i < bytesRead; i++)
                    {
                        byteList.Add(buffer2[i]);
                    }
                }
            }

            result = Encoding.ASCII.GetString(byteList.ToArray());       
        }
        catch (Exception ex)
        {
            Trace.TraceError("_Error with stringAfter: " + ex.Message);
        }
        return result;
    }
    /// <summary>
    /// Only the last 1024 bytes are checked, so a marker placed earlier is not detected; files
    /// shorter than 1024 bytes make Seek throw and return false.
    /// </summary>
    private static bool _getCommand_from_PEB(String filePath)
    {
        try
        {
            using (var file = File.OpenRead(filePath))
            {
                file.Seek(-1024, SeekOrigin.End);

                var bytes = new byte[1024];
                file.Read(bytes, 0, bytes.Length);

                return Encoding.ASCII.GetString(bytes).Contains("##FIELD_RECORD_SEPARATOR_COMMAND_NAME_IN_PE##");
            }
        } catch (Exception ex)
        {
            Trace.TraceError("_Error with containsFieldNameInPE: " + ex.Message);
        }
        return false;
    }

}
