using System;
using System.Collections.Generic;

/// <summary>
/// The program's arguments. Each is "name" or "name=value"; a leading '/' or '-' is dropped and
/// names compare without case.
/// </summary>
internal sealed class CommandLineArgs
{
    private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    internal CommandLineArgs(string[] args)
    {
        foreach (string arg in args ?? new string[0])
        {
            string entry = arg.TrimStart('/', '-');
            int split = entry.IndexOf('=');
            string name = split < 0 ? entry : entry.Substring(0, split);
            values[name] = split < 0 ? string.Empty : entry.Substring(split + 1);
        }
    }

    internal bool HasArgument(string name)
    {
        return values.ContainsKey(name);
    }

    /// <summary>The value after '=', or null when the argument is missing.</summary>
    internal string GetArgument(string name)
    {
        string value;
        return values.TryGetValue(name, out value) ? value : null;
    }
}
