/*
 * Builds a two-level catalogue of article topics in memory: a static constructor fills one shared
 * dictionary that maps each of 30 topic names to its own list of subtopic names. Nothing is read
 * from disk or network, so the catalogue's content exists only in the code below. Callers reach
 * the data solely through the Categories field, and the runtime ensures the constructor has
 * finished filling it before that first access returns. Every subtopic list begins with the entry
 * "None", so the first position of any list never names a real subtopic.
 */
using System;
using System.Collections.Generic;

namespace TrafficSoftware
{
    /// <summary>
    /// Static and never instantiated; all state lives in the one static field, so there is exactly
    /// one catalogue per application domain.
    /// </summary>
    public static class ArticleCategory
    {
        /// <summary>
        /// Keys are topic names and values are their subtopic lists. The default string comparer is
        /// used, so lookups are case-sensitive: Categories["Automotive"] succeeds while
        /// Categories["automotive"] throws KeyNotFoundException, and TryGetValue returns false
        /// instead of throwing. The field is public and writable and the lists are ordinary mutable
        /// lists, so anything one caller adds, removes or replaces is seen by every other caller
        /// for the rest of the run. Dictionary does not promise that enumeration follows insertion
        /// order, so code that shows topics in a set order should sort or name them explicitly.
        /// </summary>
        public static Dictionary<string, List<string>> Categories = new Dictionary<string, List<string>>();
        /// <summary>
        /// Runs once, before the first access to Categories, and the runtime lets only one thread
        /// run it. The field initializer above runs before this body, so Categories is already an
        /// empty dictionary when the first Add is reached. Dictionary.Add throws ArgumentException
        /// on a repeated key; if that happened here, every later access to Categories would throw
        /// TypeInitializationException, so each topic name added below must stay unique.
        /// </summary>
        static ArticleCategory()
        {
            // Reused handle for the list being filled. The dictionary stores a reference to the
            // list, so the variable must point at a new list before each topic's entries are
            // added; appending without the new would put the next topic's subtopics into the
            // previous topic's list as well.
            List<string> List_Temp;

            // Each block follows one pattern: a new list, "None" at index 0, the subtopics, then
            // Add under the topic name. Real subtopics therefore start at index 1; for this topic
            // list[1] is "Animation" and list[13] is "Visual-Graphic-Arts".
            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Animation");
            List_Temp.Add("Astrology");
            List_Temp.Add("Casino-Gambling");
            List_Temp.Add("Humanities");
            List_Temp.Add("Humor");
            List_Temp.Add("Movies-TV");
            List_Temp.Add("Music");
            List_Temp.Add("Performing-Arts");
            List_Temp.Add("Philosophy");
            List_Temp.Add("Photography");
            List_Temp.Add("Poetry");
            List_Temp.Add("Tattoos");
            List_Temp.Add("Visual-Graphic-Arts");
            // Arts-and-Entertainment ends with 14 entries, "None" plus 13 subtopics. Names
            // throughout use hyphens where spaces would be, and callers must match that spelling
            // exactly, hyphens included.
            Categories.Add("Arts-and-Entertainment", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("ATV");
            List_Temp.Add("Mobile-Audio-Video");
            List_Temp.Add("Motorcycles");
            List_Temp.Add("RV");
            List_Temp.Add("Repairs");
            List_Temp.Add("Trucks");
            // Automotive holds 7 entries, so valid indexes run 0 to 6, with "Trucks" at index 6.
            Categories.Add("Automotive", List_Temp);

            // Book-Reviews is built here; several of its subtopics, such as "Music", "Philosophy"
            // and "Personal-Finance", also appear under other topics.
            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Almanacs");
            List_Temp.Add("Arts-Photography");
            List_Temp.Add("Biographies-Memoirs");
            List_Temp.Add("Biology");
            List_Temp.Add("Business");
            List_Temp.Add("Childrens-Books");
            List_Temp.Add("Comics-Humor");
            List_Temp.Add("Computers");
            List_Temp.Add("Cookery-Cookbook");
            List_Temp.Add("Current-Affairs");
            List_Temp.Add("Dance");
            List_Temp.Add("Economics");
            List_Temp.Add("Educational-Science");
            List_Temp.Add("Fiction");
            List_Temp.Add("Health-Mind-Body");
            List_Temp.Add("History");
            List_Temp.Add("Home-Garden");
            List_Temp.Add("Inspirational-Fiction");
            List_Temp.Add("Internet");
            List_Temp.Add("Internet-Marketing");
            List_Temp.Add("Law-Legal");
            List_Temp.Add("Lifestyle");
            List_Temp.Add("Literary-Classics");
            List_Temp.Add("Maps-Guides");
            List_Temp.Add("Mens");
            List_Temp.Add("Multicultural");
            List_Temp.Add("Music");
            List_Temp.Add("Mysteries-Thrillers");
            List_Temp.Add("Non-Fiction");
            List_Temp.Add("Personal-Finance");
            List_Temp.Add("Pets");
            List_Temp.Add("Philosophy");
            List_Temp.Add("Physics");
            List_Temp.Add("Poetry-Playscripts");
            List_Temp.Add("Politics");
            List_Temp.Add("Psychology");
            List_Temp.Add("Reference-Encyclopedia-Dictionary");
            List_Temp.Add("Romance");
            List_Temp.Add("SciFi-Fantasy-Horror");
            List_Temp.Add("Self-Help");
            List_Temp.Add("Short-Stories");
            List_Temp.Add("Spirituality-Religion");
            List_Temp.Add("Sports-Literature");
            List_Temp.Add("Travel-Leisure");
            List_Temp.Add("Wealth-Building");
            List_Temp.Add("Weight-Loss-Diet");
            List_Temp.Add("Westerns");
            List_Temp.Add("Womens");
            List_Temp.Add("Young-Adults");
            // Book-Reviews holds 50 entries. Because names like "Philosophy" recur under
            // Arts-and-Entertainment and "Personal-Finance" under Finance, a subtopic string alone
            // does not identify its topic; code must carry the topic key with it. "Pets" here is
            // also a topic key of its own.
            Categories.Add("Book-Reviews", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Accounting");
            List_Temp.Add("Accounting-Payroll");
            List_Temp.Add("Advertising");
            List_Temp.Add("Branding");
            List_Temp.Add("Career-Advice");
            List_Temp.Add("Careers-Employment");
            List_Temp.Add("Change-Management");
            List_Temp.Add("Consulting");
            List_Temp.Add("Continuity-Disaster-Recovery");
            List_Temp.Add("Customer-Service");
            List_Temp.Add("Entrepreneurialism");
            List_Temp.Add("Ethics");
            List_Temp.Add("Franchising");
            List_Temp.Add("Fundraising");
            List_Temp.Add("Human-Resources");
            List_Temp.Add("Industrial-Mechanical");
            List_Temp.Add("International-Business");
            List_Temp.Add("Job-Search-Techniques");
            List_Temp.Add("Management");
            List_Temp.Add("Marketing");
            List_Temp.Add("Marketing-Direct");
            List_Temp.Add("Negotiation");
            List_Temp.Add("Networking");
            List_Temp.Add("Non-Profit");
            List_Temp.Add("Outsourcing");
            List_Temp.Add("PR");
            List_Temp.Add("Presentation");
            List_Temp.Add("Productivity");
            List_Temp.Add("Resumes-Cover-Letters");
            List_Temp.Add("Retail");
            List_Temp.Add("Sales");
            List_Temp.Add("Sales-Management");
            List_Temp.Add("Sales-Teleselling");
            List_Temp.Add("Sales-Training");
            List_Temp.Add("Security");
            List_Temp.Add("Small-Business");
            List_Temp.Add("Solo-Professionals");
            List_Temp.Add("Strategic-Planning");
            List_Temp.Add("Team-Building");
            List_Temp.Add("Top7-or-10-Tips");
            List_Temp.Add("Venture-Capital");
            List_Temp.Add("Workplace-Communication");
            List_Temp.Add("Workplace-Safety");
            // Business holds 44 entries. "Security" appears here and again under Home-Improvement
            // and Internet-and-Businesses-Online, so a search by subtopic across all topics
            // returns three matches for it.
            Categories.Add("Business", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Breast-Cancer");
            List_Temp.Add("Colon-Rectal-Cancer");
            List_Temp.Add("Leukemia-Lymphoma-Cancer");
            List_Temp.Add("Lung-Mesothelioma-Asbestos");
            List_Temp.Add("Ovarian-Cervical-Uterine-Cancer");
            List_Temp.Add("Prostate-Cancer");
            List_Temp.Add("Skin-Cancer");
            // Cancer holds 8 entries, "None" plus 7 subtopics.
            Categories.Add("Cancer", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Broadband-Internet");
            List_Temp.Add("Fax");
            List_Temp.Add("GPS");
            List_Temp.Add("Mobile-Cell-Phone");
            List_Temp.Add("Mobile-Cell-Phone-Accessories");
            List_Temp.Add("Mobile-Cell-Phone-Reviews");
            List_Temp.Add("Mobile-Cell-Phone-SMS");
            List_Temp.Add("Radio");
            List_Temp.Add("Satellite-Radio");
            List_Temp.Add("Satellite-TV");
            List_Temp.Add("Telephone-Systems");
            List_Temp.Add("VOIP");
            List_Temp.Add("Video-Conferencing");
            // Communications holds 14 entries. "Mobile-Cell-Phone" is a prefix of four other names
            // in this list, so a StartsWith match on it returns five entries; lookups must compare
            // whole strings to find one subtopic.
            Categories.Add("Communications", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Certification-Tests");
            List_Temp.Add("Computer-Forensics");
            List_Temp.Add("Data-Recovery");
            List_Temp.Add("Hardware");
            List_Temp.Add("Mobile-Computing");
            List_Temp.Add("Personal-Tech");
            List_Temp.Add("Software");
            // Computers-and-Technology holds 8 entries.
            Categories.Add("Computers-and-Technology", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Auto-Loans");
            List_Temp.Add("Bankruptcy");
            List_Temp.Add("Bankruptcy-Lawyers");
            List_Temp.Add("Bankruptcy-Medical");
            List_Temp.Add("Bankruptcy-Personal");
            List_Temp.Add("Bankruptcy-Tips-Advice");
            List_Temp.Add("Budgeting");
            List_Temp.Add("Commercial-Loans");
            List_Temp.Add("Credit");
            List_Temp.Add("Credit-Counseling");
            List_Temp.Add("Credit-Tips");
            List_Temp.Add("Currency-Trading");
            List_Temp.Add("Debt-Consolidation");
            List_Temp.Add("Debt-Management");
            List_Temp.Add("Debt-Relief");
            List_Temp.Add("Estate-Plan-Trusts");
            List_Temp.Add("Home-Equity-Loans");
            List_Temp.Add("Leases-Leasing");
            List_Temp.Add("Loans");
            List_Temp.Add("PayDay-Loans");
            List_Temp.Add("Personal-Finance");
            List_Temp.Add("Personal-Loans");
            List_Temp.Add("Structured-Settlements");
            List_Temp.Add("Student-Loans");
            List_Temp.Add("Taxes");
            List_Temp.Add("Taxes-Income");
            List_Temp.Add("Taxes-Property");
            List_Temp.Add("Taxes-Relief");
            List_Temp.Add("Taxes-Tools");
            List_Temp.Add("Unsecured-Loans");
            List_Temp.Add("VA-Loans");
            List_Temp.Add("Wealth-Building");
            // Finance holds 33 entries. As with "Mobile-Cell-Phone", "Bankruptcy" and "Taxes" each
            // stand both alone and as the prefix of four longer names, so only exact comparison
            // singles one out.
            Categories.Add("Finance", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Chocolate");
            List_Temp.Add("Coffee");
            List_Temp.Add("Cooking-Tips");
            List_Temp.Add("Crockpot-Recipes");
            List_Temp.Add("Desserts");
            List_Temp.Add("Low-Calorie");
            List_Temp.Add("Main-Course");
            List_Temp.Add("Pasta-Dishes");
            List_Temp.Add("Recipes");
            List_Temp.Add("Restaurant-Reviews");
            List_Temp.Add("Salads");
            List_Temp.Add("Soups");
            List_Temp.Add("Tea");
            List_Temp.Add("Wine-Spirits");
            // Food-and-Drink holds 15 entries.
            Categories.Add("Food-and-Drink", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Communities");
            List_Temp.Add("Computer-Games");
            List_Temp.Add("Console-Games");
            List_Temp.Add("Console-Systems");
            List_Temp.Add("Online-Gaming");
            List_Temp.Add("Video-Game-Reviews");
            // Gaming holds 7 entries.
            Categories.Add("Gaming", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Acne");
            List_Temp.Add("Aerobics-Cardio");
            List_Temp.Add("Allergies");
            List_Temp.Add("Alternative");
            List_Temp.Add("Anti-Aging");
            List_Temp.Add("Anxiety");
            List_Temp.Add("Arthritis");
            List_Temp.Add("Asthma");
            List_Temp.Add("Autism");
            List_Temp.Add("Back-Pain");
            List_Temp.Add("Beauty");
            List_Temp.Add("Build-Muscle");
            List_Temp.Add("Childhood-Obesity-Prevention");
            List_Temp.Add("Contraceptives-Birth-Control");
            List_Temp.Add("Critical-Care");
            List_Temp.Add("Dental-Care");
            List_Temp.Add("Depression");
            List_Temp.Add("Detoxification");
            List_Temp.Add("Developmental-Disabilities");
            List_Temp.Add("Diabetes");
            List_Temp.Add("Disability");
            List_Temp.Add("Diseases");
            List_Temp.Add("Diseases-Multiple-Sclerosis");
            List_Temp.Add("Diseases-STDs");
            List_Temp.Add("Drug-Abuse");
            List_Temp.Add("Ears-Hearing");
            List_Temp.Add("Eating-Disorders");
            List_Temp.Add("Emotional-Freedom-Technique");
            List_Temp.Add("Environmental-Issues");
            List_Temp.Add("Ergonomics");
            List_Temp.Add("Exercise");
            List_Temp.Add("Eyes-Vision");
            List_Temp.Add("Fitness-Equipment");
            List_Temp.Add("Hair-Loss");
            List_Temp.Add("Hand-Wrist-Pain");
            List_Temp.Add("Headaches-Migraines");
            List_Temp.Add("Healing-Arts");
            List_Temp.Add("Healthcare-Systems");
            List_Temp.Add("Heart-Disease");
            List_Temp.Add("Home-Health-Care");
            List_Temp.Add("Hypertension");
            List_Temp.Add("Massage");
            List_Temp.Add("Medicine");
            List_Temp.Add("Meditation");
            List_Temp.Add("Mens-Issues");
            List_Temp.Add("Mental-Health");
            List_Temp.Add("Mind-Body-Spirit");
            List_Temp.Add("Mood-Disorders");
            List_Temp.Add("Nutrition");
            List_Temp.Add("Obesity");
            List_Temp.Add("Pain-Management");
            List_Temp.Add("Physical-Therapy");
            List_Temp.Add("Popular-Diets");
            List_Temp.Add("Quit-Smoking");
            List_Temp.Add("Self-Hypnosis");
            List_Temp.Add("Skin-Care");
            List_Temp.Add("Sleep-Snoring");
            List_Temp.Add("Speech-Pathology");
            List_Temp.Add("Supplements");
            List_Temp.Add("Thyroid");
            List_Temp.Add("Weight-Loss");
            List_Temp.Add("Womens-Issues");
            List_Temp.Add("Yoga");
            // Health-and-Fitness is the largest list: 64 entries, "None" plus 63 subtopics, with
            // indexes 0 to 63. Anything sized to hold every subtopic of one topic must allow at
            // least 64 items.
            Categories.Add("Health-and-Fitness", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Babies-Toddler");
            List_Temp.Add("Baby-Boomer");
            List_Temp.Add("Crafts-Hobbies");
            List_Temp.Add("Crafts-Supplies");
            List_Temp.Add("Death-Dying");
            List_Temp.Add("Elder-Care");
            List_Temp.Add("Entertaining");
            List_Temp.Add("Fatherhood");
            List_Temp.Add("Gardening");
            List_Temp.Add("Grandparenting");
            List_Temp.Add("Holidays");
            List_Temp.Add("Motherhood");
            List_Temp.Add("Parenting");
            List_Temp.Add("Parties");
            List_Temp.Add("Pregnancy");
            List_Temp.Add("Retirement");
            List_Temp.Add("Scrapbooking");
            // Home-and-Family holds 18 entries.
            Categories.Add("Home-and-Family", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Network-Marketing");
            // Home-Based-Business holds just 2 entries, so index 1, "Network-Marketing", is its
            // only real subtopic.
            Categories.Add("Home-Based-Business", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Appliances");
            List_Temp.Add("Audio-Video");
            List_Temp.Add("Bath-and-Shower");
            List_Temp.Add("Cabinets");
            List_Temp.Add("Cleaning-Tips-and-Tools");
            List_Temp.Add("Concrete");
            List_Temp.Add("DIY");
            List_Temp.Add("Doors");
            List_Temp.Add("Electrical");
            List_Temp.Add("Energy-Efficiency");
            List_Temp.Add("Feng-Shui");
            List_Temp.Add("Flooring");
            List_Temp.Add("Foundation");
            List_Temp.Add("Furniture");
            List_Temp.Add("Heating-and-Air-Conditioning");
            List_Temp.Add("House-Plans");
            List_Temp.Add("Interior-Design-and-Decorating");
            List_Temp.Add("Kitchen-Improvements");
            List_Temp.Add("Landscaping-Outdoor-Decorating");
            List_Temp.Add("Lighting");
            List_Temp.Add("New-Construction");
            List_Temp.Add("Painting");
            List_Temp.Add("Patio-Deck");
            List_Temp.Add("Pest-Control");
            List_Temp.Add("Plumbing");
            List_Temp.Add("Remodeling");
            List_Temp.Add("Roofing");
            List_Temp.Add("Security");
            List_Temp.Add("Stone-Brick");
            List_Temp.Add("Storage-Garage");
            List_Temp.Add("Swimming-Pools-Spas");
            List_Temp.Add("Tools-and-Equipment");
            List_Temp.Add("Windows");
            List_Temp.Add("Yard-Equipment");
            // Home-Improvement holds 35 entries.
            Categories.Add("Home-Improvement", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Agents-Marketers");
            List_Temp.Add("Car-Auto");
            List_Temp.Add("Commercial");
            List_Temp.Add("Dental");
            List_Temp.Add("Disability");
            List_Temp.Add("Flood");
            List_Temp.Add("Health");
            List_Temp.Add("Home-Owners-Renters");
            List_Temp.Add("Life-Annuities");
            List_Temp.Add("Long-Term-Care");
            List_Temp.Add("Medical-Billing");
            List_Temp.Add("Personal-Property");
            List_Temp.Add("Pet");
            List_Temp.Add("RV-Motorcycle");
            List_Temp.Add("Travel");
            List_Temp.Add("Umbrella");
            List_Temp.Add("Vision");
            List_Temp.Add("Watercraft");
            // Insurance holds 19 entries in a list object of its own, so changes made through this
            // key reach no other topic.
            Categories.Add("Insurance", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Affiliate-Revenue");
            List_Temp.Add("Auctions");
            List_Temp.Add("Audio-Streaming");
            List_Temp.Add("Autoresponders");
            List_Temp.Add("Banner-Advertising");
            List_Temp.Add("Blogging");
            List_Temp.Add("CMS");
            List_Temp.Add("Domain-Names");
            List_Temp.Add("E-Books");
            List_Temp.Add("Ecommerce");
            List_Temp.Add("Email-Marketing");
            List_Temp.Add("Ezine-Publishing");
            List_Temp.Add("Forums");
            List_Temp.Add("Internet-Marketing");
            List_Temp.Add("Link-Popularity");
            List_Temp.Add("List-Building");
            List_Temp.Add("PPC-Advertising");
            List_Temp.Add("PPC-Publishing");
            List_Temp.Add("Paid-Surveys");
            List_Temp.Add("Podcasting");
            List_Temp.Add("Product-Creation");
            List_Temp.Add("Product-Launching");
            List_Temp.Add("RSS");
            List_Temp.Add("SEO");
            List_Temp.Add("Search-Engine-Marketing");
            List_Temp.Add("Security");
            List_Temp.Add("Site-Promotion");
            List_Temp.Add("Social-Bookmarking");
            List_Temp.Add("Social-Media");
            List_Temp.Add("Social-Networking");
            List_Temp.Add("Spam-Blocker");
            List_Temp.Add("Traffic-Building");
            List_Temp.Add("Video-Marketing");
            List_Temp.Add("Video-Streaming");
            List_Temp.Add("Web-Design");
            List_Temp.Add("Web-Development");
            List_Temp.Add("Web-Hosting");
            // Internet-and-Businesses-Online holds 38 entries. "Internet-Marketing" here also
            // appears under Book-Reviews and Shopping-and-Product-Reviews.
            Categories.Add("Internet-and-Businesses-Online", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Day-Trading");
            List_Temp.Add("Futures-and-Commodities");
            List_Temp.Add("IRA-401k");
            List_Temp.Add("Mutual-Funds");
            List_Temp.Add("Retirement-Planning");
            List_Temp.Add("Stocks");
            // Investing holds 7 entries. "Investing" is also a subtopic under Real-Estate, so the
            // same string can be both a key and a value.
            Categories.Add("Investing", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            // Kids-and-Teens holds only "None": Count is 1, so code that walks real subtopics from
            // index 1 gets an empty range here and must handle a topic with no real subtopic.
            Categories.Add("Kids-and-Teens", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Copyright");
            List_Temp.Add("Corporations-LLC");
            List_Temp.Add("Criminal-Law");
            List_Temp.Add("Cyber-Law");
            List_Temp.Add("Elder-Law");
            List_Temp.Add("Employment-Law");
            List_Temp.Add("Identity-Theft");
            List_Temp.Add("Immigration");
            List_Temp.Add("Intellectual-Property");
            List_Temp.Add("Labor-Law");
            List_Temp.Add("Living-Will");
            List_Temp.Add("Medical-Malpractice");
            List_Temp.Add("National-State-Local");
            List_Temp.Add("Patents");
            List_Temp.Add("Personal-Injury");
            List_Temp.Add("Real-Estate-Law");
            List_Temp.Add("Regulatory-Compliance");
            List_Temp.Add("Trademarks");
            // Legal holds 19 entries.
            Categories.Add("Legal", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Crime");
            List_Temp.Add("Economics");
            List_Temp.Add("Energy");
            List_Temp.Add("Environmental");
            List_Temp.Add("International");
            List_Temp.Add("Military");
            List_Temp.Add("Politics");
            List_Temp.Add("Pure-Opinion");
            List_Temp.Add("Religion");
            List_Temp.Add("Weather");
            // News-and-Society holds 11 entries; "Economics" and "Politics" also appear under
            // Book-Reviews.
            Categories.Add("News-and-Society", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Birds");
            List_Temp.Add("Cats");
            List_Temp.Add("Dogs");
            List_Temp.Add("Exotic");
            List_Temp.Add("Farm-Ranch");
            List_Temp.Add("Fish");
            List_Temp.Add("Horses");
            List_Temp.Add("Reptiles-Amphibians");
            // Pets holds 9 entries.
            Categories.Add("Pets", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Building-a-Home");
            List_Temp.Add("Buying");
            List_Temp.Add("Commercial-Construction");
            List_Temp.Add("Commercial-Property");
            List_Temp.Add("Condominiums");
            List_Temp.Add("FSBO");
            List_Temp.Add("Foreclosures");
            List_Temp.Add("Green-Real-Estate");
            List_Temp.Add("Home-Staging");
            List_Temp.Add("Homes");
            List_Temp.Add("Investing");
            List_Temp.Add("Land");
            List_Temp.Add("Leasing-Renting");
            List_Temp.Add("Marketing");
            List_Temp.Add("Mortgage-Refinance");
            List_Temp.Add("Moving-Relocating");
            List_Temp.Add("Property-Management");
            List_Temp.Add("Selling");
            // Real-Estate holds 19 entries; "Marketing" also appears under Business.
            Categories.Add("Real-Estate", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Archery");
            List_Temp.Add("Auto-Racing");
            List_Temp.Add("Baseball");
            List_Temp.Add("Basketball");
            List_Temp.Add("Billiards");
            List_Temp.Add("Boating");
            List_Temp.Add("Bodybuilding");
            List_Temp.Add("Bowling");
            List_Temp.Add("Boxing");
            List_Temp.Add("Cheerleading");
            List_Temp.Add("Climbing");
            List_Temp.Add("Cricket");
            List_Temp.Add("Cycling");
            List_Temp.Add("Dancing");
            List_Temp.Add("Equestrian");
            List_Temp.Add("Extreme");
            List_Temp.Add("Fantasy-Sports");
            List_Temp.Add("Figure-Skating");
            List_Temp.Add("Fish-Ponds");
            List_Temp.Add("Fishing");
            List_Temp.Add("Football");
            List_Temp.Add("Golf");
            List_Temp.Add("Gymnastics");
            List_Temp.Add("Hockey");
            List_Temp.Add("Horse-Racing");
            List_Temp.Add("Hunting");
            List_Temp.Add("Martial-Arts");
            List_Temp.Add("Mountain-Biking");
            List_Temp.Add("Olympics");
            List_Temp.Add("Racquetball");
            List_Temp.Add("Rodeo");
            List_Temp.Add("Rugby");
            List_Temp.Add("Running");
            List_Temp.Add("Scuba-Diving");
            List_Temp.Add("Skateboarding");
            List_Temp.Add("Skiing");
            List_Temp.Add("Snowboarding");
            List_Temp.Add("Soccer");
            List_Temp.Add("Sports-Apparel");
            List_Temp.Add("Surfing");
            List_Temp.Add("Swimming");
            List_Temp.Add("Tennis");
            List_Temp.Add("Track-and-Field");
            List_Temp.Add("Triathlon");
            List_Temp.Add("Volleyball");
            List_Temp.Add("Wrestling");
            // Recreation-and-Sports holds 47 entries, the second largest list after
            // Health-and-Fitness.
            Categories.Add("Recreation-and-Sports", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Astronomy");
            List_Temp.Add("College-University");
            List_Temp.Add("Financial-Aid");
            List_Temp.Add("Future-Concepts");
            List_Temp.Add("Home-Schooling");
            List_Temp.Add("Languages");
            List_Temp.Add("Nature");
            List_Temp.Add("Online-Education");
            List_Temp.Add("Paranormal");
            List_Temp.Add("Psychic");
            List_Temp.Add("Psychology");
            List_Temp.Add("Science");
            List_Temp.Add("Survival-and-Emergency");
            List_Temp.Add("Vocational-Trade-Schools");
            List_Temp.Add("Wildlife");
            // Reference-and-Education holds 16 entries; "Psychology" also appears under
            // Book-Reviews.
            Categories.Add("Reference-and-Education", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Affairs");
            List_Temp.Add("Anniversaries");
            List_Temp.Add("Commitment");
            List_Temp.Add("Communication");
            List_Temp.Add("Conflict");
            List_Temp.Add("Dating");
            List_Temp.Add("Dating-for-Boomers");
            List_Temp.Add("Divorce");
            List_Temp.Add("Domestic-Violence");
            List_Temp.Add("Enhancement");
            List_Temp.Add("Friendship");
            List_Temp.Add("Gay-Lesbian");
            List_Temp.Add("Love");
            List_Temp.Add("Marriage");
            List_Temp.Add("Post-Divorce");
            List_Temp.Add("Readiness");
            List_Temp.Add("Sexuality");
            List_Temp.Add("Singles");
            List_Temp.Add("Wedding");
            // Relationships holds 20 entries.
            Categories.Add("Relationships", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Abundance-Prosperity");
            List_Temp.Add("Achievement");
            List_Temp.Add("Addictions");
            List_Temp.Add("Affirmations");
            List_Temp.Add("Anger-Management");
            List_Temp.Add("Attraction");
            List_Temp.Add("Coaching");
            List_Temp.Add("Creativity");
            List_Temp.Add("Empowerment");
            List_Temp.Add("Goal-Setting");
            List_Temp.Add("Grief-Loss");
            List_Temp.Add("Happiness");
            List_Temp.Add("Innovation");
            List_Temp.Add("Inspirational");
            List_Temp.Add("Leadership");
            List_Temp.Add("Memory-Training");
            List_Temp.Add("Mind-Development");
            List_Temp.Add("Motivation");
            List_Temp.Add("NLP-Hypnosis");
            List_Temp.Add("Organizing");
            List_Temp.Add("Personal-Growth");
            List_Temp.Add("Positive-Attitude");
            List_Temp.Add("Self-Esteem");
            List_Temp.Add("Speed-Reading");
            List_Temp.Add("Spirituality");
            List_Temp.Add("Stress-Management");
            List_Temp.Add("Success");
            List_Temp.Add("Techniques");
            List_Temp.Add("Time-Management");
            // Self-Improvement holds 30 entries.
            Categories.Add("Self-Improvement", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Collectible-Jewelry");
            List_Temp.Add("Electronics");
            List_Temp.Add("Fashion-Style");
            List_Temp.Add("Gifts");
            List_Temp.Add("Internet-Marketing");
            List_Temp.Add("Jewelry-Diamonds");
            List_Temp.Add("Lingerie");
            // Shopping-and-Product-Reviews holds 8 entries and is the third topic listing
            // "Internet-Marketing".
            Categories.Add("Shopping-and-Product-Reviews", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Adventure-Travel");
            List_Temp.Add("Airline-Travel");
            List_Temp.Add("Aviation-Airplanes");
            List_Temp.Add("Bed-Breakfast-Inns");
            List_Temp.Add("Budget-Travel");
            List_Temp.Add("Camping");
            List_Temp.Add("Car-Rentals");
            List_Temp.Add("Charter-Jets");
            List_Temp.Add("City-Guides-and-Information");
            List_Temp.Add("Cruise-Ship-Reviews");
            List_Temp.Add("Cruising");
            List_Temp.Add("Destination-Tips");
            List_Temp.Add("First-Time-Cruising");
            List_Temp.Add("Golf-Travel-and-Resorts");
            List_Temp.Add("Hotels-Accommodations");
            List_Temp.Add("Limo-Rentals-Limousines");
            List_Temp.Add("Luxury-Cruising");
            List_Temp.Add("Outdoors");
            List_Temp.Add("Pet-Friendly-Rentals");
            List_Temp.Add("Sailing");
            List_Temp.Add("Ski-Resorts");
            List_Temp.Add("Timeshare");
            List_Temp.Add("Vacation-Homes");
            List_Temp.Add("Vacation-Rentals");
            // Travel-and-Leisure holds 25 entries.
            Categories.Add("Travel-and-Leisure", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Cosmetic-Surgery");
            List_Temp.Add("Menopause-HRT");
            List_Temp.Add("Plus-Size");
            // Womens-Interests holds 4 entries, "None" plus 3 subtopics.
            Categories.Add("Womens-Interests", List_Temp);

            List_Temp = new List<string>(); List_Temp.Add("None");
            List_Temp.Add("Article-Marketing");
            List_Temp.Add("Book-Marketing");
            List_Temp.Add("Copywriting");
            List_Temp.Add("Public-Speaking");
            List_Temp.Add("Publishing");
            List_Temp.Add("Technical-Writing");
            List_Temp.Add("Teleseminars");
            List_Temp.Add("Writing");
            List_Temp.Add("Writing-Articles");
            // Writing-and-Speaking, with 10 entries, is the last topic added. The dictionary now
            // holds 30 keys, and no list is empty, since every one holds at least "None".
            Categories.Add("Writing-and-Speaking", List_Temp);

        }
    }
}
