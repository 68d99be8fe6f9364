/*
 * Defines the fixed set of video categories with their display names, and maps a display name back
 * to its category.
 */
using System.Collections.Generic;
using System.Linq;

namespace TrafficSoftware
{
    public static class VideoCategory
    {
        public enum BaseCategory { AutosAndVehicles, Comedy, Education, Entertainment, FilmAndAnimation, Gaming, HowtoAndStyle, Music, NewsAndPolitics, NonprofitsAndActivism, PeopleAndBlogs, PetsAndAnimals, ScienceAndTechnology, Sports, TravelAndEvents }
        /// <summary>
        /// The static constructor fills this once with one display name for each enum value;
        /// because Add throws on a repeated key, no value can appear twice.
        /// </summary>
        public static Dictionary<BaseCategory, string> Categories;

        static VideoCategory()
        {
            Categories = new Dictionary<BaseCategory, string>();

            Categories.Add(BaseCategory.AutosAndVehicles, "Autos & Vehicles");
            Categories.Add(BaseCategory.Comedy, "Comedy");
            Categories.Add(BaseCategory.Education, "Education");
            Categories.Add(BaseCategory.Entertainment, "Entertainment");
            Categories.Add(BaseCategory.FilmAndAnimation, "Film & Animation");
            Categories.Add(BaseCategory.Gaming, "Gaming");
            Categories.Add(BaseCategory.HowtoAndStyle, "Howto & Style");
            Categories.Add(BaseCategory.Music, "Music");
            Categories.Add(BaseCategory.NewsAndPolitics, "News & Politics");
            Categories.Add(BaseCategory.NonprofitsAndActivism, "Nonprofits & Activism");
            Categories.Add(BaseCategory.PeopleAndBlogs, "People & Blogs");
            Categories.Add(BaseCategory.PetsAndAnimals, "Pets & Animals");
            Categories.Add(BaseCategory.ScienceAndTechnology, "Science & Technology");
            Categories.Add(BaseCategory.Sports, "Sports");
            Categories.Add(BaseCategory.TravelAndEvents, "Travel & Events");
        }

        /// <summary>
        /// Returns the first entry whose display name equals value exactly, including case, so
        /// "Music" gives Music. With no match, First throws InvalidOperationException, so callers
        /// must pass one of the names above.
        /// </summary>
        public static BaseCategory GetBaseCategory(string value)
        {
            return Categories.First(category => Categories[category.Key] == value).Key;
        }
    }
}
