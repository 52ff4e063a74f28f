using System.Collections.Generic;
using System.Linq;

public static class LanguageManager
{
    private static Dictionary<string, string> strings;

    /// <summary>
    /// The text of key in the language table, or the key itself when it is missing.
    /// </summary>
    public static string GetString(string key)
    {
        if (strings == null)
            strings = ToolsExtend.ReadTable("Data/Language").ToDictionary(r => r[0], r => r[1]);
        string value;
        return strings.TryGetValue(key, out value) ? value : key;
    }
}
