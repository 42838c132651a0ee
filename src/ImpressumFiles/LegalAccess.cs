using System.Collections.Generic;
using System.Linq;
using SQLite;
using VKalkulator.WeitereApps;

namespace VKalkulator.ImpressumFiles
{
    /// <summary>
    /// access to improssum data
    /// </summary>
    public class LegalAccess : AccessBase, ILegalAccess, IFragenkatalogUpdateAccessBase
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public LegalAccess()
        {
            // Creating the table here lets the getters below run on a fresh install; with
            // CreateFlags.None an existing table is kept as it is.
            GetDatabase().CreateTable<Legal>(CreateFlags.None);
        }

        /// <summary>
        /// resturns the legal information for agb
        /// </summary>
        /// <returns>legal information</returns>
        public Legal GetAgb()
        {
            // Returns null when no row is named 'AGB', so callers must handle a missing document.
            return GetDatabase().Query<Legal>(string.Format("SELECT * FROM Legal WHERE Bezeichnung = 'AGB'")).FirstOrDefault();
        }

        /// <summary>
        /// resturns the legal information for data privacy
        /// </summary>
        /// <returns>legal information</returns>
        public Legal GetDatenschutz()
        {
            // Returns null when no row is named 'Datenschutz'; only the first match is used if
            // there are several.
            return GetDatabase().Query<Legal>(string.Format("SELECT * FROM Legal WHERE Bezeichnung = 'Datenschutz'")).FirstOrDefault();
        }

        /// <summary>
        /// resturns the legal information for legal notice
        /// </summary>
        /// <returns>legal information</returns>
        public Legal GetImpressum()
        {
            // Returns null when no row is named 'Impressum'; the name must match exactly.
            return GetDatabase().Query<Legal>(string.Format("SELECT * FROM Legal WHERE Bezeichnung = 'Impressum'")).FirstOrDefault();
        }

        /// <summary>
        /// Saves a new inserted item from hte web service into the database
        /// </summary>
        /// <param name="obj">new record</param>
        public void InsertFromWebService(object obj)
        {
            // Objects of any other type are ignored without error.
            if (obj is Legal legal)
            {
                // InsertOrReplace makes a repeated insert of the same record overwrite it rather
                // than fail.
                GetDatabase().InsertOrReplace(legal);
            }
        }

        /// <summary>
        /// Saves a updated item from hte web service into the database
        /// </summary>
        /// <param name="obj">updated record</param>
        public void UpdateFromWebService<T>(T obj)
        {
            if (obj is Legal legal)
            {
                // get db data
                var dbData = GetDatabase().Get<Legal>(legal.obj_id);

                // adapt properties
                TalvoraHelper.GetService<IWebServiceObjectMerger>().UpdateDbObjectFromWsObject(dbData, legal);

                // The merged database row is written, so fields the merger leaves untouched keep
                // their stored values.
                GetDatabase().Update(dbData);
            }
        }

        /// <summary>
        /// Deletes the item with the given obj_id from the database
        /// </summary>
        /// <param name="objId">obj_id for the record to delete</param>
        public void DeleteFromWebService(string objId)
        {
            // Deleting an id that does not exist only affects no rows.
            GetDatabase().Delete<Legal>(objId);
        }

        /// <summary>
        /// saves the legal information (AGB, impressum, datenschutz) from a webservice into the database
        /// </summary>
        /// <param name="legalTexts">legal information</param>
        public void SaveLegal(List<Legal> legalTexts)
        {
            // Deleting first replaces the whole set, so records missing from the new list are
            // removed. An empty list leaves the table empty.
            GetDatabase().DeleteAll<Legal>();
            GetDatabase().InsertAll(legalTexts);
        }
    }
}
