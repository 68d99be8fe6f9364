/*
 * Carries the fields of one press release as public strings plus a category, and is passed as the
 * single argument to each site uploader thread. The only constructor assigns every field from its
 * arguments, so the empty-string and Sports defaults are always replaced. A null argument is
 * stored as null.
 */
namespace TrafficSoftware
{
    public class PRData
    {
        public  string Header = "";
        public  string Summary = "";
        public  string Body = "";
        public  string Tags = "";
        public  string Author = "";
        public  string Email = "";
        public  string Country = "";
        public  string Phone = "";
        public  string Company = "";
        public  string Website = "";

        public PRCategory.BaseCategory Category = PRCategory.BaseCategory.Sports;

      public PRData(string header, string summary, string body, string tags, string issuedBy
          , string email, string country, PRCategory.BaseCategory category, string phone, string company, string website)
      {
          Header = header;
          Summary = summary;
          Body = body;
          Tags = tags;
          // The issuedBy argument is stored in the Author field.
          Author = issuedBy;
          Email = email;
          Country = country;
          Category = category;
          Phone = phone;
          Company = company;
          Website = website;
      }
    }
}
