using System;
using VKalkulator.Models;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// result for news web service
    /// </summary>
    public class WebServiceNewsResult : DtoBase
    {
        /// <summary>
        /// Gets or sets the number (counter)
        /// </summary>
        public int Nr { get; set; }

        /// <summary>
        /// Gets or sets the date
        /// </summary>
        public DateTime Datum { get; set; }

        /// <summary>
        /// Gets or sets the text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the link
        /// </summary>
        public string Link { get; set; }
    }
}
