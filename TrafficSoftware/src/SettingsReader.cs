/*
 * Reads the first line of data/ProgramName.dat under the application's base directory and returns
 * it; a failed read is logged and yields an empty string, while an empty file yields null.
 */
namespace TrafficSoftware
{
    using System.IO;
    using System;
    using MyLibrary;

    public static class SettingsReader
    {
        public static string GetProgramName()
        {
            string programName = "";

            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + "data/ProgramName.dat";
                using (StreamReader sr = new StreamReader(path))
                {
                    programName = sr.ReadLine();
                }
            }
            catch (Exception exception)
            {
                FileLogger.WriteException(exception);
            }

            return programName;
        }
    }
}
