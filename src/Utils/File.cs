/*
 * Wraps one named file in a per-user folder under the local application data directory, named
 * after Application.ResourceAssembly; the constructor creates that folder if needed. Read, write
 * and delete all act on the path rebuilt from those parts on each call.
 */
using System;
using System.IO;
using System.Windows;

namespace CallaTro.Utils
{
    internal class File
    {
        private string directoryName = Application.ResourceAssembly.GetName().Name;
        private string directoryPath;
        private string fileName;

        public File(string fileName)
        {
            directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                directoryName);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            this.fileName = fileName;
        }

        public string getFilePath()
        {
            return Path.Combine(directoryPath, fileName);
        }

        public string getEscapedFilePath()
        {
            // Doubles every backslash, so a path with one separator between folders gets two.
            return getFilePath().Replace("\\", "\\\\");
        }

        /// <summary>
        /// Replaces the whole file; it is virtual so Log can append instead.
        /// </summary>
        public virtual void write(string content)
        {
            Console.WriteLine("Write file: " + getFilePath());
            System.IO.File.WriteAllText(getFilePath(), content);
        }

        public string read()
        {
            return System.IO.File.ReadAllText(getFilePath());
        }

        public void delete()
        {
            System.IO.File.Delete(getFilePath());
        }
    }
}
