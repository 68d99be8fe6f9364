/*
 * Stand-in web sites for the tests, not the real sites: the status update call, which checks the
 * Basic credentials and keeps each account's statuses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Sites
{
    public class Twitter : Site
    {
        public Twitter(Dictionary<string, string> accounts)
            : base(accounts, "twitter_session", "twitter.com", "twitter.com")
        {
        }

        public override Response Handle(Request request)
        {
            if (request.Method + " " + request.Path != "POST /statuses/update.xml")
                return null;
            string[] credentials = Encoding.UTF8.GetString(Convert.FromBase64String((request.Headers["Authorization"] ?? "Basic ").Substring(6))).Split(new[] { ':' }, 2);
            if (credentials.Length != 2 || !CheckPassword(credentials[0], credentials[1]))
                return new Response { Status = 401, ContentType = "application/xml", Body = "<hash><error>Could not authenticate you.</error></hash>" };
            string status = request.Form["status"];
            // Unlike Twitter, which caps a status's length, this stub takes a non-empty status of
            // any length.
            if (string.IsNullOrEmpty(status))
                return new Response { Status = 403, ContentType = "application/xml", Body = "<hash><error>Status is empty.</error></hash>" };
            Item item = Store(credentials[0]);
            item.Fields["status"] = status;
            return new Response { ContentType = "application/xml", Body = "<status><id>" + item.Id + "</id><text>" + HttpUtility.HtmlEncode(status) + "</text></status>" };
        }
    }
}
