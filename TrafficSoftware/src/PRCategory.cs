/*
 * Defines the fixed set of subject categories and the display text for each one, and converts that
 * text back to a category. The static constructor fills Categories with one entry per enum member
 * on first use of the class. GetBaseCategory searches those entries for an exact text match and
 * returns the matching member, so the enum, the dictionary and the lookup only agree while every
 * member has an entry with unique text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TrafficSoftware
{
    public static class PRCategory
    {
        /// <summary>
        /// Each value is the enum member's name, except that names made of several words gain
        /// spaces, as in HumanResources and "Human Resources". Because of this, Enum.ToString and
        /// Enum.Parse cannot stand in for this table in both directions.
        /// </summary>
        public static Dictionary<BaseCategory, string> Categories;

        /// <summary>
        /// The members take implicit integer values in declaration order, so Accounting is 0 and
        /// Advertising is 1. Inserting or reordering members changes the number behind every later
        /// member, which matters wherever a category is stored or compared as an integer.
        /// </summary>
        public enum BaseCategory
        {
            Accounting, Advertising, Aerospace, AffiliateProgram, Agriculture, Apparel, Architecture, Arts,
            Automotive, Banking, Beauty, Biotech, Books, Business, Computers, Construction, Consumer, Coupons,
            Deals, Defense, Education, Electronics, Energy, Engineering, Entertainment, Environment, Event,
            Family, Fashion, Finance, Fitness, Food, Free, Games, Government, Health, Hobbies, Home, HomeBusiness,
            HumanResources, Industrial, Insurance, Internet, Jewelry, Legal, Lifestyle, Literature, Loans,
            Manufacturing, Marketing, Media, Medical, Mobile, Mortgage, Movies, Multimedia, Music, NonProfit,
            OpenSource, Pets, Photography, Property, Publishing, RealEstate, Religion, Reports, Research,
            Restaurants, Retail, Science, Security, Semiconductors, Services, Shipping, Shopping, Society,
            Software, Sports, Technology, Telecom, Textile, Tourism, Transportation, Travel, Wireless
        }

        /// <summary>
        /// Every member is added exactly once. A member added to the enum without an entry here
        /// makes Categories[member] throw KeyNotFoundException, and GetBaseCategory can never
        /// return that member. A repeated key would make Add throw, which fails the type's
        /// initialisation.
        /// </summary>
        static PRCategory()
        {
            Categories = new Dictionary<BaseCategory, string>();
            Categories.Add(BaseCategory.Accounting, "Accounting");
            Categories.Add(BaseCategory.Advertising, "Advertising");
            Categories.Add(BaseCategory.Aerospace, "Aerospace");
            // This is the first entry whose text differs from the member name. "Affiliate Program"
            // maps back to AffiliateProgram, but "AffiliateProgram" does not match anything.
            Categories.Add(BaseCategory.AffiliateProgram, "Affiliate Program");
            Categories.Add(BaseCategory.Agriculture, "Agriculture");
            Categories.Add(BaseCategory.Apparel, "Apparel");
            Categories.Add(BaseCategory.Architecture, "Architecture");
            Categories.Add(BaseCategory.Arts, "Arts");
            Categories.Add(BaseCategory.Automotive, "Automotive");
            Categories.Add(BaseCategory.Banking, "Banking");
            Categories.Add(BaseCategory.Beauty, "Beauty");
            Categories.Add(BaseCategory.Biotech, "Biotech");
            Categories.Add(BaseCategory.Books, "Books");
            Categories.Add(BaseCategory.Business, "Business");
            Categories.Add(BaseCategory.Computers, "Computers");
            Categories.Add(BaseCategory.Construction, "Construction");
            Categories.Add(BaseCategory.Consumer, "Consumer");
            Categories.Add(BaseCategory.Coupons, "Coupons");
            Categories.Add(BaseCategory.Deals, "Deals");
            Categories.Add(BaseCategory.Defense, "Defense");
            Categories.Add(BaseCategory.Education, "Education");
            Categories.Add(BaseCategory.Electronics, "Electronics");
            Categories.Add(BaseCategory.Energy, "Energy");
            Categories.Add(BaseCategory.Engineering, "Engineering");
            Categories.Add(BaseCategory.Entertainment, "Entertainment");
            Categories.Add(BaseCategory.Environment, "Environment");
            Categories.Add(BaseCategory.Event, "Event");
            Categories.Add(BaseCategory.Family, "Family");
            Categories.Add(BaseCategory.Fashion, "Fashion");
            Categories.Add(BaseCategory.Finance, "Finance");
            Categories.Add(BaseCategory.Fitness, "Fitness");
            Categories.Add(BaseCategory.Food, "Food");
            Categories.Add(BaseCategory.Free, "Free");
            Categories.Add(BaseCategory.Games, "Games");
            Categories.Add(BaseCategory.Government, "Government");
            Categories.Add(BaseCategory.Health, "Health");
            Categories.Add(BaseCategory.Hobbies, "Hobbies");
            Categories.Add(BaseCategory.Home, "Home");
            // "Home" and "Home Business" are separate entries. The match in GetBaseCategory is for
            // the whole text, so "Home" never resolves to HomeBusiness.
            Categories.Add(BaseCategory.HomeBusiness, "Home Business");
            Categories.Add(BaseCategory.HumanResources, "Human Resources");
            Categories.Add(BaseCategory.Industrial, "Industrial");
            Categories.Add(BaseCategory.Insurance, "Insurance");
            Categories.Add(BaseCategory.Internet, "Internet");
            Categories.Add(BaseCategory.Jewelry, "Jewelry");
            Categories.Add(BaseCategory.Legal, "Legal");
            Categories.Add(BaseCategory.Lifestyle, "Lifestyle");
            Categories.Add(BaseCategory.Literature, "Literature");
            Categories.Add(BaseCategory.Loans, "Loans");
            Categories.Add(BaseCategory.Manufacturing, "Manufacturing");
            Categories.Add(BaseCategory.Marketing, "Marketing");
            Categories.Add(BaseCategory.Media, "Media");
            Categories.Add(BaseCategory.Medical, "Medical");
            Categories.Add(BaseCategory.Mobile, "Mobile");
            Categories.Add(BaseCategory.Mortgage, "Mortgage");
            Categories.Add(BaseCategory.Movies, "Movies");
            Categories.Add(BaseCategory.Multimedia, "Multimedia");
            Categories.Add(BaseCategory.Music, "Music");
            // "Non Profit" is written with a space and no hyphen, so a value of "Non-Profit" will
            // not match.
            Categories.Add(BaseCategory.NonProfit, "Non Profit");
            Categories.Add(BaseCategory.OpenSource, "Open Source");
            Categories.Add(BaseCategory.Pets, "Pets");
            Categories.Add(BaseCategory.Photography, "Photography");
            Categories.Add(BaseCategory.Property, "Property");
            Categories.Add(BaseCategory.Publishing, "Publishing");
            Categories.Add(BaseCategory.RealEstate, "Real Estate");
            Categories.Add(BaseCategory.Religion, "Religion");
            Categories.Add(BaseCategory.Reports, "Reports");
            Categories.Add(BaseCategory.Research, "Research");
            Categories.Add(BaseCategory.Restaurants, "Restaurants");
            Categories.Add(BaseCategory.Retail, "Retail");
            Categories.Add(BaseCategory.Science, "Science");
            Categories.Add(BaseCategory.Security, "Security");
            Categories.Add(BaseCategory.Semiconductors, "Semiconductors");
            Categories.Add(BaseCategory.Services, "Services");
            Categories.Add(BaseCategory.Shipping, "Shipping");
            Categories.Add(BaseCategory.Shopping, "Shopping");
            Categories.Add(BaseCategory.Society, "Society");
            Categories.Add(BaseCategory.Software, "Software");
            Categories.Add(BaseCategory.Sports, "Sports");
            Categories.Add(BaseCategory.Technology, "Technology");
            Categories.Add(BaseCategory.Telecom, "Telecom");
            Categories.Add(BaseCategory.Textile, "Textile");
            Categories.Add(BaseCategory.Tourism, "Tourism");
            Categories.Add(BaseCategory.Transportation, "Transportation");
            Categories.Add(BaseCategory.Travel, "Travel");
            Categories.Add(BaseCategory.Wireless, "Wireless");
        }

        /// <summary>
        /// Scans the entries in turn and returns the key of the first one whose text equals value,
        /// using case-sensitive ordinal string equality. "Real Estate" returns RealEstate, while
        /// "real estate", "RealEstate" or null match nothing, and then First throws
        /// InvalidOperationException. All texts are distinct, so at most one entry can match.
        /// </summary>
        public static BaseCategory GetBaseCategory(string value)
        {
            var found = Categories.First(delegate(KeyValuePair<BaseCategory, string> category)
            {
                // Indexing Categories with the entry's own key gives the same string as
                // category.Value. Each step of the scan costs one extra dictionary lookup.
                return Categories[category.Key] == value;
            });

            return found.Key;
        }
    }
}
