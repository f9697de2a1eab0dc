/*
 * Links a promotion to a condition through a parent id and a logic string, keyed by an int ID.
 */
using SQLite;


namespace Alnefen.Bean
{
    public class BeanPromotionLogic : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public int PromotionId { get; set; }
        public int ConditionId { get; set; }
        public int ParentId { get; set; }
        public string Logic { get; set; }
    }
}
