/*
 * Posts a status update to Twitter with HTTP Basic authentication, using the stored Twitter
 * account.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

using MyLibrary;

namespace TrafficSoftware
{
    public class TwitterUploader
    {
        public void Post(string status)
        {
            try
            {
                // The Basic credentials are "username:password" encoded as UTF-8 and then Base64.
                string authInfo = Convert.ToBase64String(Encoding.UTF8.GetBytes(Accounts.list["Twitter"].Username + ":" + Accounts.list["Twitter"].Password));

                byte[] data = Encoding.ASCII.GetBytes("status=" + Uri.EscapeDataString(status));

                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(@"https://twitter.com/statuses/update.xml");
                req.Method = "POST";
                // Sends the body at once instead of waiting for a 100 Continue reply.
                req.ServicePoint.Expect100Continue = false;
                req.Headers.Add("Authorization", "Basic " + authInfo);

                req.ContentType = "application/x-www-form-urlencoded";
                // The length is the byte count of the ASCII body, and it must match what gets
                // written to the stream.
                req.ContentLength = data.Length;

                Stream newStream = req.GetRequestStream();
                newStream.Write(data, 0, data.Length);
                newStream.Close();
                // Reading the reply releases the connection; without it a third post waits forever.
                req.GetResponse().Close();
            }
            catch (Exception ex)
            {
                FileLogger.WriteException(ex);
            }
        }
    }
}
