// Stand-in for the StandaloneFileBrowser native file panels (not available here): the path is typed on the console.
using System;

namespace SFB
{
    /// <summary>
    /// A typed path is returned as entered after trimming, with no check that the file exists or
    /// matches a filter, which the native panels enforce; the filters only appear in the prompt.
    /// </summary>
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;

        public ExtensionFilter(string filterName, params string[] filterExtensions)
        {
            Name = filterName;
            Extensions = filterExtensions;
        }
    }

    public static class StandaloneFileBrowser
    {
        // An empty line or the end of input cancels the panel: no paths.
        public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect)
        {
            string answer = Ask(title + " - file to open" + Describe(extensions) + (multiselect ? " (several separated by ';')" : ""), directory);
            if (answer == "")
                return new string[0];
            return multiselect ? answer.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new[] { answer };
        }

        public static string SaveFilePanel(string title, string directory, string defaultName, string extension)
        {
            return Ask(title + " - file to save (" + defaultName + "." + extension + ")", directory);
        }

        private static string Describe(ExtensionFilter[] extensions)
        {
            if (extensions == null || extensions.Length == 0)
                return "";
            var parts = new string[extensions.Length];
            for (int i = 0; i < extensions.Length; i++)
                parts[i] = extensions[i].Name + " (" + string.Join(", ", extensions[i].Extensions ?? new string[0]) + ")";
            return " [" + string.Join("; ", parts) + "]";
        }

        private static string Ask(string prompt, string directory)
        {
            Console.WriteLine(prompt + " in " + directory + ":");
            string line = Console.In.ReadLine();
            return line == null ? "" : line.Trim();
        }
    }
}
