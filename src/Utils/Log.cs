/*
 * File subclass for timestamped logging: the constructor empties or creates the file unless reset
 * is false, and write appends one tab-separated line stamped with local time, silently dropping
 * any I/O error.
 */
using System;
using System.IO;

namespace CallaTro.Utils
{
    internal class Log : File
    {
        public Log(string fileName, bool reset = true) : base(fileName)
        {
            try
            {
                if (reset)
                {
                    System.IO.File.Create(getFilePath()).Dispose();
                }
            }
            catch (Exception)
            {
            }
        }

        public override void write(string content)
        {
            try
            {
                System.IO.File.AppendAllText(getFilePath(), "[" + DateTime.Now.ToString() + "]\t" + content + "\r\n");
            }
            catch (Exception)
            {
            }
        }
    }
}
