/*
 * Holds regions as an int ID and a title, fetched with the runtime class name as the bname value.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanRegion : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string Title { get; set; }
        public override String GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }
    }
}
