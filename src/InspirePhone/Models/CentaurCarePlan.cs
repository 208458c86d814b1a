/*
 * Mirrors the JSON shape of a care plan resource, keeping the lower-case key spelling as property
 * names. The plan points to definitions, a subject and goals through string references. Each
 * activity holds one detail with category and code codings, linked goals, a status, a prohibited
 * flag, a description and a scheduled timing.
 */
using System;
using System.Collections.Generic;

namespace InspirePhone.Models
{
    public class CentaurCarePlan
    {
        public CentaurCarePlan()
        {
        }

        public string resourceType { get; set; }
        public string id { get; set; }
        public Meta meta { get; set; }
        public List<Definition> definition { get; set; }
        public string status { get; set; }
        public string intent { get; set; }
        public Subject subject { get; set; }
        public Period period { get; set; }
        public List<Goal> goal { get; set; }
        public List<Activity> activity { get; set; }

        /// <summary>
        /// This nested Meta is separate from the top-level Models.Meta class and uses lower-case
        /// names.
        /// </summary>
        public class Meta
        {
            public string versionId { get; set; }
            public DateTime lastUpdated { get; set; }
        }

        public class Definition
        {
            public string reference { get; set; }
        }

        public class Subject
        {
            public string reference { get; set; }
            public string display { get; set; }
        }

        public class Period
        {
            /// <summary>
            /// Start and end stay as raw strings; no date parsing happens here.
            /// </summary>
            public string start { get; set; }
            public string end { get; set; }
        }

        public class Goal
        {
            public string reference { get; set; }
        }

        /// <summary>
        /// Coding has no display field while Coding2 does. Category uses Coding, and Code uses
        /// Coding2.
        /// </summary>
        public class Coding
        {
            public string system { get; set; }
            public string code { get; set; }
        }

        public class Category
        {
            public List<Coding> coding { get; set; }
        }

        public class Coding2
        {
            public string system { get; set; }
            public string code { get; set; }
            public string display { get; set; }
        }

        public class Code
        {
            public List<Coding2> coding { get; set; }
        }

        /// <summary>
        /// Goal2 has the same single reference field as Goal, but it is the type used inside an
        /// activity detail.
        /// </summary>
        public class Goal2
        {
            public string reference { get; set; }
        }

        public class BoundsPeriod
        {
            public string start { get; set; }
            public string end { get; set; }
        }

        /// <summary>
        /// Timing nests as scheduledTiming, then repeat, then boundsPeriod. Each level is a
        /// reference type that stays null unless set, so readers must check every step.
        /// </summary>
        public class Repeat
        {
            public BoundsPeriod boundsPeriod { get; set; }
        }

        public class ScheduledTiming
        {
            public Repeat repeat { get; set; }
        }

        public class Detail
        {
            public Category category { get; set; }
            public Code code { get; set; }
            public List<Goal2> goal { get; set; }
            public string status { get; set; }
            /// <summary>
            /// prohibited is a non-nullable bool, so it reads false when it is never set.
            /// </summary>
            public bool prohibited { get; set; }
            public ScheduledTiming scheduledTiming { get; set; }
            public string description { get; set; }
        }

        public class Activity
        {
            public Detail detail { get; set; }
        }
    }
}
