/*
 * Declares the local database contract: creating and dropping tables, then add and lookup methods
 * for appointment types, MhapItems, their links, Sets with their parent-child rows, and
 * table-update records. Lookups come in several forms for each table, such as the full list, by
 * id, by title, or by a set id or name. Add methods take a whole list of records at once.
 */
using System.Collections.Generic;

using InspireShared.SimsModels;

using InspirePhone.Models;

namespace InspirePhone.Interfaces
{
    public interface ILocalDbService
    {
        // SQLite.NET methods
        void CreateAllTables();
        void DropAllTables();

        /// <summary>
        /// Takes no records, unlike AddAppointmentType below, which takes the caller's list.
        /// </summary>
        void CreateAppointmentTypeData();
        void AddAppointmentType(List<InspirePhone.Models.AppointmentType> recs);
        List<InspirePhone.Models.AppointmentType> GetAppointmentType();
        InspirePhone.Models.AppointmentType GetAppointmentType(int id);
        InspirePhone.Models.AppointmentType GetAppointmentTypeByTitle(string title);
        InspirePhone.Models.AppointmentType GetAppointmentTypeByTitleAppend(string titleAppend);
        InspirePhone.Models.AppointmentType GetAppointmentTypeByTitleId(int titleId);
        InspirePhone.Models.AppointmentType GetAppointmentTypeByTitleIdAndServiceTable(int titleId, string tableName);

        /// <summary>
        /// Returns only the title-append string, not a whole AppointmentType as the lookups above
        /// do.
        /// </summary>
        string GetTitleAppendByTableIdAndTableName(int titleId, string tableName);

        List<InspireShared.SimsModels.MhapItems> GetMhapItems();
        List<InspireShared.SimsModels.MhapItems> GetMhapItemsTestExams();
        InspireShared.SimsModels.MhapItems GetMhapItem(int id);
        InspireShared.SimsModels.MhapItems GetMhapItemByTitle(string title);
        /// <summary>
        /// Returns a single int for a set id, whereas GetMhapItemsBySetId below returns the
        /// matching records.
        /// </summary>
        int GetMhapItemBySetId(int setId);
        List<InspireShared.SimsModels.MhapItems> GetMhapItemsBySetId(int setId);
        void AddMhapItems(List<InspireShared.SimsModels.MhapItems> recs);

        List<InspireShared.SimsModels.MhapItemLinks> GetMhapItemLinks();
        InspireShared.SimsModels.MhapItemLinks GetMhapItemLink(int id);
        void AddMhapItemLinks(List<InspireShared.SimsModels.MhapItemLinks> recs);

        List<InspireShared.SimsModels.Sets> GetSets();
        /// <summary>
        /// Gives int-string pairs for a set name rather than whole Sets records.
        /// </summary>
        List<KeyValuePair<int, string>> GetKeyValuePairBySetName(string setName);
        InspireShared.SimsModels.Sets GetSet(int id);
        InspireShared.SimsModels.Sets GetSetByTitle(string title);
        string GetSetBody(string setName, string title);
        List<InspireShared.SimsModels.Sets> GetSetsByName(string setName);
        List<InspireShared.SimsModels.Sets> GetSetChildren(int id);
        /// <summary>
        /// This overload of GetSets narrows by set name and returns strings instead of Sets
        /// records.
        /// </summary>
        List<string> GetSets(string setName);
        void AddSets(List<InspireShared.SimsModels.Sets> recs);

        void AddSetsParentChild(List<InspireShared.SimsModels.SetsParentChild> recs);
        List<InspireShared.SimsModels.SetsParentChild> GetSetParentChild();

        List<InspireShared.SimsModels.TableUpdates> GetTableUpdates();
        InspireShared.SimsModels.TableUpdates GetTableUpdate(int id);
        void AddTableUpdates(List<InspireShared.SimsModels.TableUpdates> recs);

        /// <summary>
        /// The result is nullable, so callers must handle the case where there is no date.
        /// </summary>
        System.DateTime? GetLastUpdate();

        void PrintTablesToConsole();

        // utility methods

        /// <summary>
        /// MhapItem has variable number of category columns. This method sets category Ids for the item, based on non-null columns.
        /// </summary>
        /// <param name="mhapItemId">The Id number of the MhapItem retrieved from the Mhap table.</param>
        /// <param name="filterIds">A subset of IDs which are applicable to the current ListView.</param>
        List<int> GetMhapItemCategories(int mhapItemId, List<int> filterIds);
        /// <summary>
        /// Returns ints for one Sets id, while GetSetChildren returns whole records.
        /// </summary>
        List<int> GetSetParents(int setsId);
    }
}
