using System;
using System.IO;

namespace OCR340Library
{
    public static class LogFile
    {
        // Appends one timestamped line to log.txt beside the program, the exception's full text after the message.
        public static void WriteLog(object message, Exception ex = null)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + message + (ex == null ? "" : " " + ex) + Environment.NewLine);
        }
    }
}
