using System;
using VKalkulator.Models;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// result for change log for one item
    /// </summary>
    public class WebServiceChangeLogResultItem : DtoBase
    {
        /// <summary>
        /// Gets or sets the object type
        /// </summary>
        public string ObjType { get; set; }

        /// <summary>
        /// Gets or sets the change type (N = NEW, E = EDIT, D = DELETE)
        /// </summary>
        public string ChangeType { get; set; }

        /// <summary>
        /// Gets or sets the object id
        /// </summary>
        public string ObjId { get; set; }

        /// <summary>
        /// Gets or sets the timestamp
        /// </summary>
        public DateTime Zeitstempel { get; set; }

        public WebServiceChangeType Change
        {
            get
            {
                // The check is case-sensitive: "n" throws like any other unknown code.
                switch (ChangeType)
                {
                    case "N":
                        return WebServiceChangeType.New;

                    case "E":
                        return WebServiceChangeType.Edit;

                    case "D":
                        return WebServiceChangeType.Delete;

                    default:
                        // A bad code fails every time this property is read, not when the item is
                        // created.
                        throw new InvalidOperationException("ChangeType kann nur 'N', 'E' oder 'D' sein!");
                }
            }
        }
    }
}
