/*
 * A row deleted on the server: the sync deletes "Bean" + TableName WHERE Key = Value locally.
 */
using SQLite;

namespace Alnefen.Bean
{
    public class BeanItemDeleted : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string TableName { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
