using VKalkulator.Models;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// result for 3rd party information
    /// </summary>
    public class WebServiceThemaFeedResult : DtoBase
    {
        /// <summary>
        /// Gets or sets the thema id
        /// </summary>
        public string ThemaId { get; set; }

        /// <summary>
        /// Gets or sets if viel is visible for the device
        /// </summary>
        public bool FeedActive { get; set; }

        /// <summary>
        /// Gets or sets the caption of the navigation link
        /// </summary>
        public string ActionLinkCaption { get; set; }

        /// <summary>
        /// Gets or sets the link url
        /// </summary>
        public string ActionLink { get; set; }

        /// <summary>
        /// Gets or sets the apps name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a caption
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the link
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Gets or sets the picture
        /// </summary>
        public string Picture { get; set; }

        /// <summary>
        /// Gets or sets the message
        /// </summary>
        public string Message { get; set; }
    }
}
