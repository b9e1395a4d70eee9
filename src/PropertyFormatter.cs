using System.Linq;

/// <summary>
/// Builds query text from the public instance properties of T. One property, whose lower-cased name
/// equals a table string, is left out of every list.
/// </summary>
internal sealed class PropertyFormatter {
    /// <summary>
    /// Builds the insert query; each string value goes in as a parameter named after its property,
    /// handed back in parameters.
    /// </summary>
    public static string BuildValuesQuery<T>(string tableName, T param, out System.Collections.Generic.Dictionary<string, object> parameters) {
        string source;
        int maxCount, count;
        string q = string.Empty;

        // get the type of class
        System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties(
            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

        // get the max property to construct
        maxCount = properties.Where(p => p.Name.ToLower() != StringTable.mi(1948864489)).Count<System.Reflection.PropertyInfo>();

        string[] propertieNames = new string[maxCount];
        object[] propertiesValues = new object[maxCount];

        source = string.Empty;
        count = 0;
        parameters = new System.Collections.Generic.Dictionary<string, object>();

        // Names and values stay paired because both are filled in the same loop. Reflection does
        // not guarantee any particular property order.
        foreach (var prop in properties.Where(p => p.Name.ToLower() != StringTable.mi(1948864489))) {
            // --- add the property
            propertieNames[count] = prop.Name;

            // --- add the value
            propertiesValues[count] = prop.GetValue(param, null);

            // we are on of the number types
            if (prop.PropertyType == typeof(int) || prop.PropertyType == typeof(float) || prop.PropertyType == typeof(double)) {
                // The separator is dropped only after the last counted property; with three
                // properties, it follows the first two.
                if (count + 1 == maxCount) {
                    // we are on the last property (don't add ,)
                    source += prop.GetValue(param, null)?.ToString();
                } else {
                    // int, float and double go into the text as their ToString form. Strings
                    // become parameters instead.
                    source += prop.GetValue(param, null)?.ToString() + StringTable.mi(1948856105);
                }
            } else if (prop.PropertyType == typeof(string)) {
                // A null string is passed as an empty string, so no parameter value is null.
                parameters["@" + prop.Name] = prop.GetValue(param, null) ?? string.Empty;
                if (count + 1 == maxCount) {
                    // we are on the last property (don't add ,)
                    source += "@" + prop.Name;
                } else {
                    source += "@" + prop.Name + StringTable.mi(1948856105);
                }
            }

            count += 1;
        }

        // Column names come from propertieNames and values from source, in the same order.
        q += StringTable.mi(1948864258) + tableName + StringTable.mi(1948864319)
            + string.Join(StringTable.mi(1948856105), propertieNames) + StringTable.mi(1948864294) + source + StringTable.mi(1948864336);
        return q;
    }

    /// <summary>
    /// Builds the update query; each string value and the id go in as parameters named after their
    /// property, handed back in parameters.
    /// </summary>
    public static string BuildUpdateQuery<T>(string tableName, T param, string id, out System.Collections.Generic.Dictionary<string, object> parameters) {
        string c, source;
        int maxCount, count;
        string q = string.Empty;

        // get the type of class
        System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties(
            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

        // get the max property to construct
        maxCount = properties.Where(p => p.Name.ToLower() != StringTable.mi(1948864489)).Count<System.Reflection.PropertyInfo>();

        source = string.Empty;
        count = 0;
        parameters = new System.Collections.Generic.Dictionary<string, object>();

        // The same property is excluded here; its value comes from id instead.
        foreach (var prop in properties.Where(p => p.Name.ToLower() != StringTable.mi(1948864489))) {
            // --- add the value
            if (prop.PropertyType == typeof(int) || prop.PropertyType == typeof(float) || prop.PropertyType == typeof(double)) {
                if (count + 1 == maxCount) {
                    // Each entry is the property's name, the table's separator, then its value.
                    source += prop.Name + StringTable.mi(1948864325) + prop.GetValue(param, null)?.ToString();
                } else {
                    source += prop.Name + StringTable.mi(1948864325) + prop.GetValue(param, null)?.ToString() + StringTable.mi(1948856105);
                }
            } else if (prop.PropertyType == typeof(string)) {
                parameters["@" + prop.Name] = prop.GetValue(param, null) ?? string.Empty;
                if (count + 1 == maxCount) {
                    source += prop.Name + StringTable.mi(1948864325) + "@" + prop.Name;
                } else {
                    source += prop.Name + StringTable.mi(1948864325) + "@" + prop.Name + StringTable.mi(1948856105);
                }
            }

            count += 1;
        }

        // Set after the loop; the loop never uses this key because that property is excluded.
        parameters["@" + StringTable.mi(1948864489)] = id;
        c = StringTable.mi(1948864372) + tableName + StringTable.mi(1948864378) + source + StringTable.mi(1948864366) + "@" + StringTable.mi(1948864489);

        q += c;
        return q;
    }
    public static string BuildFilterQuery(string tableName, string hash, string state)
    {
        string q = string.Empty;

        q = StringTable.mi(1948864668) + tableName;

        // The hash filter is added only when hash is non-empty. With no filters, only the leading
        // text and the table name are returned.
        if (!string.IsNullOrEmpty(hash))
        {
            q = q + StringTable.mi(1948864651) + hash + StringTable.mi(1948852877);
        }

        if (!string.IsNullOrEmpty(state))
        {
            q = q + StringTable.mi(1948864697) + state + StringTable.mi(1948852877);
        }

        return q;
    }
    public static string BuildFilterQuery(string tableName, string hash)
    {
        string q = string.Empty;

        // This overload uses a different leading string and has no state filter.
        q = StringTable.mi(1948864680) + tableName;

        if (!string.IsNullOrEmpty(hash))
        {
            q = q + StringTable.mi(1948864651) + hash + StringTable.mi(1948852877);
        }

        return q;
    }
}
