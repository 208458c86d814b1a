/*
 * Mirrors a JSON search bundle of goal resources: bundle metadata, a total, paging links and a
 * list of entries. Each entry carries a full URL, a search mode and a resource with status,
 * categories, a description, a subject, a start date and a target. The target holds a measure
 * coding, a low/high range or a single quantity with a comparator, and a due date.
 */
using System;
using System.Collections.Generic;

namespace InspirePhone.Models
{
    public class CentaurGoals
    {
        public CentaurGoals()
        {
        }

        public string resourceType { get; set; }
        public string id { get; set; }
        public Meta meta { get; set; }
        public string type { get; set; }
        /// <summary>
        /// total is stored as given and is not computed from entry, so the two counts need not
        /// match.
        /// </summary>
        public int total { get; set; }
        public List<Link> link { get; set; }
        public List<Entry> entry { get; set; }

        public class Meta
        {
            public DateTime lastUpdated { get; set; }
        }

        public class Link
        {
            public string relation { get; set; }
            public string url { get; set; }
        }

        /// <summary>
        /// Meta2 adds versionId for each resource, while the bundle-level Meta has only
        /// lastUpdated.
        /// </summary>
        public class Meta2
        {
            public string versionId { get; set; }
            public DateTime lastUpdated { get; set; }
        }

        public class Coding
        {
            public string system { get; set; }
            public string code { get; set; }
            public string display { get; set; }
        }

        public class Category
        {
            public List<Coding> coding { get; set; }
        }

        public class Description
        {
            public string text { get; set; }
        }

        public class Subject
        {
            public string reference { get; set; }
            public string display { get; set; }
        }

        /// <summary>
        /// Coding2 has the same fields as Coding but is a separate type, used by Measure while
        /// Coding is used by Category.
        /// </summary>
        public class Coding2
        {
            public string system { get; set; }
            public string code { get; set; }
            public string display { get; set; }
        }

        public class Measure
        {
            public List<Coding2> coding { get; set; }
        }

        /// <summary>
        /// Low and High hold whole-number values only, with unit, system and code kept as text.
        /// </summary>
        public class Low
        {
            public int value { get; set; }
            public string unit { get; set; }
            public string system { get; set; }
            public string code { get; set; }
        }

        public class High
        {
            public int value { get; set; }
            public string unit { get; set; }
            public string system { get; set; }
            public string code { get; set; }
        }

        public class DetailRange
        {
            public Low low { get; set; }
            public High high { get; set; }
        }

        /// <summary>
        /// comparator is kept as text next to the value; nothing here applies it.
        /// </summary>
        public class DetailQuantity
        {
            public int value { get; set; }
            public string comparator { get; set; }
            public string unit { get; set; }
            public string system { get; set; }
            public string code { get; set; }
        }

        public class Target
        {
            public Measure measure { get; set; }
            public DetailRange detailRange { get; set; }
            /// <summary>
            /// dueDate, like the resource's startDate, stays a string with no date parsing.
            /// </summary>
            public string dueDate { get; set; }
            public DetailQuantity detailQuantity { get; set; }
        }

        public class Resource
        {
            public string resourceType { get; set; }
            public string id { get; set; }
            public Meta2 meta { get; set; }
            public string status { get; set; }
            public List<Category> category { get; set; }
            public Description description { get; set; }
            public Subject subject { get; set; }
            public string startDate { get; set; }
            public Target target { get; set; }
        }

        public class Search
        {
            public string mode { get; set; }
        }

        public class Entry
        {
            public string fullUrl { get; set; }
            public Resource resource { get; set; }
            public Search search { get; set; }
        }
    }
}
