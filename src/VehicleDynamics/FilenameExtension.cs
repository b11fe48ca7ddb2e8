using System.IO;

namespace VehicleDynamics
{
    /// <summary>
    /// A settings file: its folder, its name without extension and its extension.
    /// </summary>
    public class FilenameExtension
    {
        private readonly string path;
        private readonly string extension;

        public string Filename { get; private set; }

        public string FullPath => GetFullPath(Filename);

        public FilenameExtension(string path, string filename, string extension)
        {
            this.path = path;
            this.extension = extension;
            Filename = filename;
        }

        public string GetFullPath(string filename)
        {
            return Path.Combine(path, filename + "." + extension);
        }

        /// <summary>
        /// The first of "name_1", "name_2", ... that has no file yet.
        /// </summary>
        public string GenerateNextFileName()
        {
            int index = 1;
            while (File.Exists(GetFullPath(Filename + "_" + index)))
                index++;
            return Filename + "_" + index;
        }
    }
}
