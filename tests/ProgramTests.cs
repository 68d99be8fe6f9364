/*
 * Checks the program's static tables and settings: display text mapped back to enum values for
 * press release and video categories, country codes, article subcategory lists, the program name,
 * and the accounts read for each site. The assembly attribute turns off parallel runs for every
 * test class in the assembly.
 */
using System;
using System.Collections.Generic;
using TrafficSoftware;
using Xunit;

// The tests share Accounts.list, the log file and the default proxy, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TrafficSoftware.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void FormChoicesMapTextBackToTheirValues()
        {
            Assert.Equal(PRCategory.BaseCategory.RealEstate, PRCategory.GetBaseCategory("Real Estate"));
            // Lookups match the exact display text only. A name without its space, or only part of
            // a name, throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => PRCategory.GetBaseCategory("RealEstate"));
            Assert.Equal(VideoCategory.BaseCategory.HowtoAndStyle, VideoCategory.GetBaseCategory("Howto & Style"));
            Assert.Throws<InvalidOperationException>(() => VideoCategory.GetBaseCategory("Howto"));
            Assert.Equal("94", PRCountries.Countries["Germany"]);
            Assert.Throws<KeyNotFoundException>(() => PRCountries.Countries["France"]);
            // Each category's subcategory list begins with "None".
            Assert.Equal("None", ArticleCategory.Categories["Automotive"][0]);
            Assert.Contains("Trucks", ArticleCategory.Categories["Automotive"]);
            Assert.Contains("Car-Auto", ArticleCategory.Categories["Insurance"]);
        }

        [Fact]
        public void ProgramNameComesFromTheDataFolder()
        {
            // The expected name comes from the data folder copied beside the tests.
            Assert.Equal("Traffic Software", SettingsReader.GetProgramName());
        }

        [Fact]
        public void AccountsAreReadForEverySite()
        {
            // Site keys must match exactly, as in "Youtube", because SiteTests looks accounts up
            // by the same keys. The site name is the failure message.
            foreach (string site in new[] { "Youtube", "Viddler", "Vimeo", "PRLog", "FreePressRelease", "ClickPress", "EzineArticles", "Twitter" })
            {
                Assert.False(string.IsNullOrEmpty(Accounts.list[site].Username), site);
                Assert.False(string.IsNullOrEmpty(Accounts.list[site].Password), site);
            }
        }
    }
}
