/*
 * Appends each message as a line of time, date and text to one file, opening and closing the file
 * on every call so nothing stays open between messages.
 */
using System;
using System.IO;

namespace DriverInstaller
{
    public class FileLogger
    {
        private string filePath;

        public FileLogger(string filePath)
        {
            this.filePath = filePath;
        }

        public void Log(string message)
        {
            using (StreamWriter streamWriter = File.AppendText(filePath))
            {
                // Each line reads long time, short date, colon, then the message.
                streamWriter.WriteLine("{0} {1}: {2} ", DateTime.Now.ToLongTimeString(),
                    DateTime.Now.ToShortDateString(), message);
                streamWriter.Close();
            }
        }
    }
}
