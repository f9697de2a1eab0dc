/*
 * Holds mail messages keyed by an int ID, with sender and recipient ids and names, an optional
 * voucher, reply links and read flags; its fetch path names getAllMail.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanMailbox : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string FromId { get; set; }
        public string FromName { get; set; }
        public string ToId { get; set; }
        public string ToName { get; set; }
        public string Subject { get; set; }
        public int CategoryId { get; set; }
        public string OrderId { get; set; }
        /// <summary>
        /// Content is the only property in these records marked HtmlEncode; ShortContent, declared
        /// just below, is not.
        /// </summary>
        [HtmlEncode]
        public string Content { get; set; }
        public int? VoucherId { get; set; }
        public string ShortContent { get; set; }
        /// <summary>
        /// ReplyId and RootId are plain ints, so they are 0 when not set.
        /// </summary>
        public int ReplyId { get; set; }
        public int RootId { get; set; }
        public bool FlgRead { get; set; }
        public bool IsMustRead { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        public override String GetServerUrl()
        {
            return "/ApiMailbox.ashx?func=getAllMail";
        }
    }
}
