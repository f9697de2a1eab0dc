/*
 * Holds promotion conditions: a rule type, an optional time window, a day count, a service and
 * place scope down to region, a user level range and titles.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanPromotionCondition : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public int PromotionId { get; set; }
        public int RuleType { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public int Days { get; set; }
        public int ServiceId { get; set; }
        public int RegionId { get; set; }
        public int ProvinceId { get; set; }
        public int CountryId { get; set; }
        /// <summary>
        /// UserLevelFrom and UserLevelTo default to 0 like the other int scope fields, and nothing
        /// here checks that From is not above To.
        /// </summary>
        public int UserLevelFrom { get; set; }
        public int UserLevelTo { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        public string Title { get; set; }
        public string TitleEN { get; set; }
    }
}
