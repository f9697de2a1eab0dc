/*
 * Master data: the kinds of money movement that BeanMoneyHistory.ActionCategoryId points at.
 */
using SQLite;

namespace Alnefen.Bean
{
    public class BeanActionCategory : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string Title { get; set; }
    }
}
