/*
 * Stand-in web sites for the tests, not the real sites: what every site shares. A site knows the
 * accounts it was started with, signs a visitor in only with the right password, keeps the session
 * in a cookie, and keeps what each account stored.
 */
using System;
using System.Collections.Generic;

namespace Sites
{
    /// <summary>
    /// One stored submission: its text fields, and for an upload the file's name and byte count.
    /// </summary>
    public class Item
    {
        public int Id;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public string FileName;
        public int FileBytes;
    }

    public abstract class Site
    {
        public readonly string[] Hosts;

        private readonly Dictionary<string, string> accounts;
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        private readonly Dictionary<string, List<Item>> items = new Dictionary<string, List<Item>>();
        private readonly string cookieName;
        private readonly string cookieDomain;
        private int lastId = 0;

        protected Site(Dictionary<string, string> accounts, string cookieName, string cookieDomain, params string[] hosts)
        {
            this.accounts = accounts;
            this.cookieName = cookieName;
            this.cookieDomain = cookieDomain;
            Hosts = hosts;
        }

        public abstract Response Handle(Request request);

        /// <summary>
        /// What the account has stored, oldest first; read by the tests.
        /// </summary>
        public List<Item> ItemsOf(string user)
        {
            lock (this)
                return items.ContainsKey(user) ? new List<Item>(items[user]) : new List<Item>();
        }

        protected bool CheckPassword(string user, string password)
        {
            string expected;
            return user != null && accounts.TryGetValue(user, out expected) && expected == password;
        }

        /// <summary>
        /// Starts a session for user and sets its cookie on the response.
        /// </summary>
        protected void SignIn(Response response, string user)
        {
            string session = NewKey();
            sessions[session] = user;
            response.Headers.Add("Set-Cookie", cookieName + "=" + session + "; domain=" + cookieDomain + "; path=/");
        }

        /// <summary>
        /// The account signed in with the request's session cookie, or null.
        /// </summary>
        protected string User(Request request)
        {
            string session = request.Cookie(cookieName);
            string user;
            return session != null && sessions.TryGetValue(session, out user) ? user : null;
        }

        protected Item Store(string user)
        {
            Item item = new Item { Id = ++lastId };
            if (!items.ContainsKey(user))
                items[user] = new List<Item>();
            items[user].Add(item);
            return item;
        }

        protected Item Find(string user, string id)
        {
            return ItemsOf(user).Find(item => item.Id.ToString() == id);
        }

        protected static string NewKey()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
