/*
 * Holds a user's favorite entries. Display fields such as worker name, service categories, rating
 * counts and a delete flag are stored in the same row.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace Alnefen.Bean
{
    public class BeanFavorite : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public string ID { get; set; }
        public string UserId { get; set; }
        public string FavoriteId { get; set; }
        public string Notes { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }

        public string WorkerName { get; set; }
        public string ServiceCates { get; set; }
        public int Rate { get; set; }
        public int RateNum { get; set; }
        public int LoveCount { get; set; }
        public bool FlgDel { get; set; }

        /// <summary>
        /// Ends with a question mark, so any text appended to it becomes the first query parameter.
        /// </summary>
        public override String GetServerUrl()
        {
            return "/ApiUser.ashx?";
        }

    }
}
