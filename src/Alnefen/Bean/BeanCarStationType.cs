/*
 * Holds titled station-type rows keyed by an int ID, fetched with the runtime class name as the
 * bname query value.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanCarStationType : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string Title { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        public override String GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }
    }
}
