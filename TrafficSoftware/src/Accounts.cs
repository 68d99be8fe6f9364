/*
 * Holds the sign-in of every site, keyed by site name (Youtube, Viddler, Vimeo, PRLog,
 * FreePressRelease, ClickPress, EzineArticles, Twitter). On first use it reads
 * data/Accounts.dat under the application's base directory, one account a line as
 * "Site Username Password"; a failed read is logged and leaves the list empty.
 */
namespace TrafficSoftware
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using MyLibrary;

    public class Account
    {
        public string Username = "";
        public string Password = "";
    }

    public static class Accounts
    {
        public static Dictionary<string, Account> list = new Dictionary<string, Account>();

        static Accounts()
        {
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + "data/Accounts.dat";
                using (StreamReader sr = new StreamReader(path))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // The password is the rest of the line, so it may hold spaces.
                        string[] parts = line.Trim().Split(new char[] { ' ' }, 3);
                        if (parts.Length == 3)
                            list[parts[0]] = new Account { Username = parts[1], Password = parts[2] };
                    }
                }
            }
            catch (Exception exception)
            {
                FileLogger.WriteException(exception);
            }
        }
    }
}
