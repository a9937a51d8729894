// Stand-in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Shell), which no package
// registry serves. Only what iMetadata.cs calls: ShellFile.FromFilePath, Properties.System.Title
// and .Comment, Dispose. The Windows shell's property store behind it can't be had here, so this
// one keeps each file's Title and Comment in memory for the life of the program: what is set is
// read back, and nothing is written into the file.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace Microsoft.WindowsAPICodePack
{
    /// <summary>
    /// The values of every file's properties, by full path and property name.
    /// </summary>
    internal static class PropertyStore
    {
        internal static readonly Dictionary<string, string> Values = new Dictionary<string, string>();
    }
}

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    public class ShellProperty
    {
        private readonly string key;

        internal ShellProperty(string path, string name)
        {
            key = path + "|" + name;
        }

        public string Value
        {
            get
            {
                string value;
                PropertyStore.Values.TryGetValue(key, out value);
                return value;
            }
            set { PropertyStore.Values[key] = value; }
        }
    }

    public class ShellSystemProperties
    {
        public ShellProperty Title { get; private set; }
        public ShellProperty Comment { get; private set; }

        internal ShellSystemProperties(string path)
        {
            Title = new ShellProperty(path, "Title");
            Comment = new ShellProperty(path, "Comment");
        }
    }

    public class ShellProperties
    {
        public ShellSystemProperties System { get; private set; }

        internal ShellProperties(string path)
        {
            System = new ShellSystemProperties(path);
        }
    }
}

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellFile : IDisposable
    {
        public ShellProperties Properties { get; private set; }

        private ShellFile(string path)
        {
            Properties = new ShellProperties(path);
        }

        public static ShellFile FromFilePath(string path)
        {
            return new ShellFile(Path.GetFullPath(path));
        }

        public void Dispose()
        {
        }
    }
}
