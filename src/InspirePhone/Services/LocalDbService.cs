/*
 * Wraps a SQLite database file holding sets, set parent/child links, mhap items, item-to-set
 * links, appointment types and a table-update record, and offers typed queries and row-by-row
 * inserts over them. Initialize comes first: it creates the tables and seeds the last-update row
 * that GetLastUpdate reads. Appointment types are derived data built by CreateAppointmentTypeData
 * from rows already in Sets and MhapItems, so that call belongs after those tables are filled.
 * Single-row lookups return null, -1 or an empty string when nothing matches instead of throwing.
 */
using InspirePhone.Interfaces;
using InspirePhone.Models;
using InspireShared.SimsModels;
using System;
using System.Collections.Generic;
using System.Linq;


namespace InspirePhone.Services
{
    class LocalDbService : ILocalDbService
    {
        #region constants
        #endregion

        #region fields
        SQLite.SQLiteConnection sqlLite;
        #endregion

        #region constructors
        internal LocalDbService(string dbPath)
        {
            // The connection is opened once here, and every method in the class works through it.
            sqlLite = new SQLite.SQLiteConnection(dbPath);
        }
        #endregion

        #region virtual methods
        public void Initialize()
        {
            // sqlite-net's CreateTable creates a table only when it is missing, so running
            // Initialize on an existing database keeps its rows.
            CreateAllTables();

            DateTime? d = GetLastUpdate();
            // Null means the TableUpdates table is empty, so a first-run row dated
            // DateTime.MinValue is added; that date is earlier than any real timestamp.
            if (d == null)
            {
                var lastUpdateRec = new TableUpdates()
                {
                    ID = 1,
                    TableName = "LastChange",
                    LastUpdated = DateTime.MinValue
                };

                // Insert returns the number of rows added; below one means the seed row was not
                // written, and Initialize stops with an exception.
                if (sqlLite.Insert(lastUpdateRec) < 1)
                {
                    throw new Exception("Database save failed");
                }           
            }
        }

        public void CreateAllTables()
        {
            sqlLite.CreateTable<TableUpdates>();
            sqlLite.CreateTable<Sets>();
            sqlLite.CreateTable<MhapItems>();
            sqlLite.CreateTable<MhapItemLinks>();
            sqlLite.CreateTable<AppointmentType>();
            sqlLite.CreateTable<SetsParentChild>();
        }

        public void DropAllTables()
        {
            sqlLite.DropTable<MhapItemLinks>();
            sqlLite.DropTable<MhapItems>();
            sqlLite.DropTable<Sets>();
            sqlLite.DropTable<TableUpdates>();
            sqlLite.DropTable<AppointmentType>();
            sqlLite.DropTable<SetsParentChild>();
        }

        #region MhapItems

        public List<MhapItems> GetMhapItems()
        {
            return sqlLite.Table<MhapItems>().ToList();
        }

        public MhapItems GetMhapItem(int id)
        {
            return sqlLite.Table<MhapItems>().Where(i => i.ID == id).FirstOrDefault();
        }

        public List<MhapItems> GetMhapItemsTestExams()
        {
            // Items whose ItemType is one of these three are left out and the rest are returned.
            List<string> excludeList = new List<string>() { "LifeStyle", "Mood", "Batch" };

            return sqlLite.Table<MhapItems>().Where(i => !excludeList.Contains(i.ItemType)).ToList();
        }

        public MhapItems GetMhapItemByTitle(string title)
        {
            return sqlLite.Table<MhapItems>().Where(i => i.Title == title).FirstOrDefault();
        }

        public int GetMhapItemBySetId(int setId)
        {
            // Finds a Batch-type item linked to the set and returns its ID, or -1 when none is
            // linked. Example: set 4 linked to item 10 (Batch) and item 11 (Test) gives 10.
            var result = sqlLite.Table<MhapItems>().Where(x => x.ItemType == "Batch")
                .Join(sqlLite.Table<MhapItemLinks>().Where(x => x.SetsId == setId),
                    a => a.ID,
                    b => b.MhapItemsId, 
                        (a, b) => a).FirstOrDefault()?.ID;

            return result ?? -1;

        }
        
        public List<MhapItems> GetMhapItemsBySetId(int setId)
        {
            // Only links whose InspireReportDetailsId is not -1 count, and an item comes back once
            // per matching link, so two such links to the same set return it twice.
            return sqlLite.Table<MhapItems>().Join(sqlLite.Table<MhapItemLinks>().Where(x => x.SetsId == setId && x.InspireReportDetailsId != -1),
                a => a.ID,
                b => b.MhapItemsId, (a, b) => a).ToList();
        }
        #endregion

        #region AppointmentTypes

        public void CreateAppointmentTypeData()
        {

            // Unlike GetMhapItemsTestExams, Mood items are kept here, so Mood titles get
            // appointment types; GetAppointmentType() later hides the row titled Mood.
            List<string> excludeList = new List<string>() { "LifeStyle", "Batch" };

            // Each set row named BatchCards becomes a type pointing at the Sets table: title "A"
            // gives TitleAppend "A (group of tests)".
            var setJoin1 = sqlLite.Table<Sets>().Where(i => i.SetName == "BatchCards")
                .Select(x => new { TableId = x.ID, Title = x.Title, TitleAppend = x.Title + " (group of tests)", TableName = "Sets" });
                

            // Items are grouped by Title and one per group is kept, so items sharing a title yield
            // a single type whose TableId is the kept item's ID.
            var setJoin2 = sqlLite.Table<MhapItems>().Where(a => !excludeList.Contains(a.ItemType)).GroupBy(d => d.Title)
                .SelectMany(b => b.OrderByDescending(c => c.Title).Take(1))
                .Select(y => new { TableId = y.ID, Title = y.Title, TitleAppend = y.Title, TableName = "MhapItems" });

            // Union drops rows equal in all four fields, then sorting by Title interleaves set and
            // item types alphabetically.
            var add = setJoin1.Union(setJoin2).OrderBy(x => x.Title).ToList();

            List<AppointmentType> types = new List<AppointmentType>();

            foreach (var a in add) 
            { 
                types.Add( new AppointmentType()
                {
                    TableId = a.TableId,
                    Title = a.Title,
                    TitleAppend = a.TitleAppend,
                    TableName = a.TableName
                });
            }

            // Nothing is deleted first, so any existing rows stay alongside the new ones.
            AddAppointmentType( types ); 
        }

        public void AddAppointmentType(List<AppointmentType> recs)
        {
            foreach (AppointmentType r in recs)
            {
                // Each record is inserted on its own, with no enclosing transaction.
                sqlLite.Insert(r);
            }
        }


        public List<AppointmentType> GetAppointmentType()
        {
            return sqlLite.Table<AppointmentType>().Where(i => i.Title != "Mood").ToList();
        }
        #endregion

        public AppointmentType GetAppointmentType(int id)
        {
            return sqlLite.Table<AppointmentType>().Where(i => i.ID == id).FirstOrDefault();
        }

        public AppointmentType GetAppointmentTypeByTitle(string title)
        {
            return sqlLite.Table<AppointmentType>().Where(i => i.Title == title).FirstOrDefault();
        }

        public AppointmentType GetAppointmentTypeByTitleIdAndServiceTable(int titleId, string tableName)
        {
            // Set IDs and item IDs come from different tables and can coincide, so pairing TableId
            // with TableName ("Sets" or "MhapItems") selects the intended row.
            return sqlLite.Table<AppointmentType>().Where(i => i.TableId == titleId && i.TableName == tableName).FirstOrDefault();
        }

        public string GetTitleAppendByTableIdAndTableName(int titleId, string tableName)
        {
            // Same match as the method above, but returns only TitleAppend, or null when no type
            // matches.
            return sqlLite.Table<AppointmentType>().Where(i => i.TableId == titleId && i.TableName == tableName).FirstOrDefault()?.TitleAppend;
        }

        public AppointmentType GetAppointmentTypeByTitleAppend(string titleAppend)
        {
            return sqlLite.Table<AppointmentType>().Where(i => i.TitleAppend == titleAppend).FirstOrDefault();
        }

        public AppointmentType GetAppointmentTypeByTitleId(int titleId)
        {
            // Matches TableId alone, so when a set and an item share that ID, whichever row the
            // query yields first is returned.
            return sqlLite.Table<AppointmentType>().Where(i => i.TableId == titleId).FirstOrDefault();
        }




        public List<int> GetMhapItemCategories(int mhapItemId, List<int> filterIds)
        {
            // Returns those IDs in filterIds that the item is linked to; an empty filter gives an
            // empty list, and a set linked twice appears twice.
            var recs = sqlLite.Table<MhapItemLinks>().Where(i => i.MhapItemsId == mhapItemId && filterIds.Contains(i.SetsId)).ToList();

            var retValues = new List<int>();
            foreach (var r in recs)
            {
                retValues.Add(r.SetsId);
            }

            return retValues;
        }


        public List<int> GetSetParents(int setsId)
                {
            // A set can have several parents; every ParentID from a link naming this set as child
            // is returned.
            return sqlLite.Table<SetsParentChild>().Where(x => x.ChildID == setsId).Select(x => x.ParentID).ToList();
        }

        public void AddMhapItems(List<MhapItems> recs)
        {
            foreach (MhapItems r in recs)
            {
                sqlLite.Insert(r);
            }
        }



        #region MhapItemLinks

        public List<MhapItemLinks> GetMhapItemLinks()
        {
            return sqlLite.Table<MhapItemLinks>().ToList();
        }

        public MhapItemLinks GetMhapItemLink(int id)
        {
            return sqlLite.Table<MhapItemLinks>().Where(i => i.ID == id).FirstOrDefault();
        }
        public void AddMhapItemLinks(List<MhapItemLinks> recs)
        {
            foreach (MhapItemLinks r in recs)
            {
                sqlLite.Insert(r);
            }
        }
        #endregion

        #region Sets

        public List<Sets> GetSets()
        {
            return sqlLite.Table<Sets>().ToList();
        }

        public Sets GetSet(int id)
        {
            return sqlLite.Table<Sets>().Where(i => i.ID == id).FirstOrDefault();
        }

        public Sets GetSetByTitle(string title)
        {
            return sqlLite.Table<Sets>().Where(i => i.Title == title).FirstOrDefault();
        }

        public string GetSetBody(string setName, string title)
        {
            string setNameBody = setName + "Body";
            // Bodies live in a companion set named setName plus "Body", whose SortOrder holds the
            // ID of the titled row. Example: in set "Tips", title "X" with ID 7 returns the Title
            // of the "TipsBody" row with SortOrder 7; no match gives an empty string.
            var body = sqlLite.Table<Sets>().Where(i => i.SetName == setName && i.Title == title)
                    .Join(sqlLite.Table<Sets>().Where(i => i.SetName == setNameBody),
                    a => a.ID,
                    b => b.SortOrder, (a, b) => b).FirstOrDefault()?.Title;

            return body ?? "";
        }

        public List<Sets> GetSetsByName(string setName)
        {
            return sqlLite.Table<Sets>().Where(i => i.SetName == setName).ToList();
        }

        public string GetSetByName(string setName)
        {
            // Returns the Title of the first row with that set name, or null when no row has it.
            return sqlLite.Table<Sets>().Where(i => i.SetName == setName).FirstOrDefault()?.Title;
        }

        public List<string> GetSets(string setName)
        {
            List<string> list = new List<string>();
            // Titles are returned in SortOrder order.
            foreach (Sets set in sqlLite.Table<Sets>().Where(i => i.SetName == setName).OrderBy(x => x.SortOrder).ToList())
            {
                list.Add(set.Title);
            }
            return list;

        }

        public List<KeyValuePair<int, string>> GetKeyValuePairBySetName(string setName)
        {
            List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();
            foreach (Sets set in sqlLite.Table<Sets>().Where(i => i.SetName == setName).OrderBy(x => x.SortOrder).ToList())
            {
                // Each pair holds the row ID as key and the Title as value, in SortOrder order.
                list.Add(new KeyValuePair<int, string>(set.ID, set.Title));
            }
            return list;

        }
        public void AddSets(List<Sets> recs)
        {
            foreach (Sets r in recs)
            {
                sqlLite.Insert(r);
            }
        }

        public void AddSetsParentChild(List<SetsParentChild> recs)
        {
            foreach (SetsParentChild r in recs)
            {
                sqlLite.Insert(r);
            }
        }

        public List<Sets> GetSetChildren(int id)
        {
            // The first join keeps links whose parent exists in Sets, then filters to the given
            // parent; the second join fetches each child. Children are ordered by the link row's
            // ID, not the child's SortOrder, and come back as new Sets objects copied from the
            // child's columns.
            return sqlLite.Table<Sets>()
                        .Join(sqlLite.Table<SetsParentChild>(),
                                        a => a.ID,
                                        b => b.ParentID,
                            (a, b) => b)
                        .Where(i => i.ParentID == id)
                        .Join(sqlLite.Table<Sets>(),
                                        a => a.ChildID,
                                        b => b.ID,
                             (a, b) => new { b.ID, b.SetName, b.SortOrder, b.Title, Order = a.ID })
                                        .OrderBy(x => x.Order).Select(x => new Sets
                    {
                        ID = x.ID,
                        SetName = x.SetName,
                        Title = x.Title,
                        SortOrder = x.SortOrder
                    }).ToList();
        }

        public List<SetsParentChild> GetSetParentChild()
        {
            return sqlLite.Table<SetsParentChild>().ToList();
        }
        #endregion

        #region TableUpdates

        public List<TableUpdates> GetTableUpdates()
        {
            return sqlLite.Table<TableUpdates>()?.ToList();
        }

        public TableUpdates GetTableUpdate(int id)
        {
            return sqlLite.Table<TableUpdates>().Where(i => i.ID == id).FirstOrDefault();
        }

        public void AddTableUpdates(List<TableUpdates> recs)
        {
            foreach (TableUpdates r in recs)
            {
                sqlLite.Insert(r);
            }
        }

        public DateTime? GetLastUpdate()
        {
            // Takes whichever row the query yields first, with no ordering; after Initialize the
            // seed row makes this non-null.
            var result = sqlLite.Table<TableUpdates>().FirstOrDefault();
            if (result != null)
            {
                return result.LastUpdated;
            }
            else
            {
                return null;
            }

        }
        #endregion

        public void PrintTablesToConsole()
        {
            System.Diagnostics.Debug.WriteLine("DB Table Counts");
            // Counts rows in each table the connection has mapped; the name is wrapped in double
            // quotes with embedded quotes doubled, so any table name forms a valid identifier.
            foreach (var table in sqlLite.TableMappings)
            {
                System.Diagnostics.Debug.WriteLine("Name {0} :: Count {1}", table.TableName,
                    sqlLite.ExecuteScalar<int>("select count(*) from \"" + table.TableName.Replace("\"", "\"\"") + "\""));
            }

            // Then writes each row of the other tables through ToString; appointment types are not
            // listed.
            foreach (var u in GetTableUpdates())
            {
                System.Diagnostics.Debug.WriteLine(u.ToString());
            }

            foreach (var s in GetSets())
            {
                System.Diagnostics.Debug.WriteLine(s.ToString());
            }

            foreach (var s in GetSetParentChild())
            {
                System.Diagnostics.Debug.WriteLine(s.ToString());
            }

            foreach (var m in GetMhapItems())
            {
                System.Diagnostics.Debug.WriteLine(m.ToString());
            }

            foreach (var m in GetMhapItemLinks())
            {
                System.Diagnostics.Debug.WriteLine(m.ToString());
            }
        }
        #endregion
    }
}
