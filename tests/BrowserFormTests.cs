/*
 * Checks the Browser form helpers on fixed HTML. GetForm must pick one form and read its fields
 * and action. ConvertToPost must turn a dictionary, a list of entries or a plain string into
 * request bytes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MyLibrary;
using Xunit;

namespace TrafficSoftware.Tests
{
    public class BrowserFormTests
    {
        /// <summary>
        /// There are two forms, so the choice matters. The first can be found by its id "search" or
        /// by its action. The second has a post method and holds every kind of field, including an
        /// input that has only an id and a textarea whose text contains a newline.
        /// </summary>
        const string Page =
            "<form id=\"search\" action=\"/find\"><input name=\"q\" value=\"x\"></form>" +
            "<form name=\"login\" method=\"post\" action=\"https://site/login\">" +
            "<input type=\"hidden\" name=\"token\" value=\"42\"><input value=\"5\" name=\"n\">" +
            "<input type=\"checkbox\" name=\"remember\"><input id=\"only-id\" value=\"z\">" +
            "<textarea name=\"note\">line one\nline two</textarea><select name=\"country\"><option>1</option></select>" +
            "</form>";

        [Fact]
        public void GetFormPicksTheFormAndReadsEveryKindOfField()
        {
            Browser b = new Browser();
            string action;
            Dictionary<string, string> form = b.GetForm(Page, "", out action);

            Assert.Equal("https://site/login", action);
            Assert.Equal("42", form["token"]);
            Assert.Equal("5", form["n"]);
            // The checkbox has no value and the select's option has no value attribute, and the
            // test expects both of them to read as empty strings.
            Assert.Equal("", form["remember"]);
            Assert.Equal("z", form["only-id"]);
            Assert.Equal("line one\nline two", form["note"]);
            Assert.Equal("", form["country"]);

            Assert.Equal(new[] { "q" }, b.GetForm(Page, "search").Keys);
            // The first form is matched by its action URL as well as by its id.
            Assert.Equal(new[] { "q" }, b.GetForm(Page, "/find").Keys);
            Assert.Equal("/find", b.GetPostActionUrl(Page, "search"));
            // HTML without any form gives an empty collection, not an exception.
            Assert.Empty(b.GetForm("<p>no form</p>", "login"));
        }

        [Fact]
        public void ConvertToPostEncodesEachForm()
        {
            Browser b = new Browser();
            var form = new Dictionary<string, string> { { "a", "x y" }, { "b", "1&2" } };
            Assert.Equal("a=x+y&b=1%262", Encoding.UTF8.GetString(b.ConvertToPost(form)));
            Assert.Empty(b.ConvertToPost(new Dictionary<string, string>()));

            ArrayList fields = new ArrayList { new DictionaryEntry("a", "1"), new DictionaryEntry("b", "x y") };
            // Unlike the dictionary form, the list of entries is joined without escaping, keeps a
            // trailing "&" and ends with CRLF.
            Assert.Equal("a=1&b=x y&\r\n", Encoding.UTF8.GetString(b.ConvertToPost(fields)));
            Assert.Equal("<x>é</x>", Encoding.UTF8.GetString(b.ConvertToPost("<x>é</x>")));
        }
    }
}
