/*
 * Appends time-stamped lines to log.txt in the program's base folder; an exception is written with
 * its full text.
 */
using System;
using System.IO;

namespace MyLibrary
{
	public static class FileLogger
	{
		private static readonly object sync = new object();

		public static void WriteLog(string message)
		{
			lock (sync)
			{
				File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "log.txt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
			}
		}

		public static void WriteException(Exception exception)
		{
			WriteLog(exception.ToString());
		}
	}
}
