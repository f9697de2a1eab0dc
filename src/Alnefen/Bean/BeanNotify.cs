/*
 * Holds user notifications with content in two languages, an image, a link and an icon, read and
 * confirm flags, a popup flag and an optional action time.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanNotify : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public string ID { get; set; }
        public string UserId { get; set; }
        public string Content { get; set; }
        public string ContentEN { get; set; }
        public string ItemImage { get; set; }
        public string Link { get; set; }
        public string Icon { get; set; }
        public bool FlgRead { get; set; }
        /// <summary>
        /// The bools default to false, so a new notice is unread and unconfirmed and shows no popup
        /// until these are set.
        /// </summary>
        public bool flgConfirm { get; set; }
        public bool flgConfirmed { get; set; }
        public bool ShowPopup { get; set; }
        public DateTime? ActionTime { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
    }
}
