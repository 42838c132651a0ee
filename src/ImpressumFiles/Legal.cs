/*
 * Maps a SQLite table row keyed by a string id whose other three properties carry a member-less
 * marker attribute.
 */
using SQLite;
using System;
using VKalkulator.Models;

namespace VKalkulator.ImpressumFiles
{
    public class Legal:DtoBase
    {
        [PrimaryKey][NotNull]
        public string obj_id { get; set; }

        [UpdatedByWebService]
        public string Bezeichnung { get; set; }

        [UpdatedByWebService]
        public int Aenderungsdatum { get; set; }

        [UpdatedByWebService]
        public string Text { get; set; }
    }

    /// <summary>
    /// Marker attribute with no members; applying it only tags a property.
    /// </summary>
    public class UpdatedByWebServiceAttribute : Attribute
    {

    }
}
