/*
 * Holds country rows with a title and an IsoCode string, fetched from
 * "/ApiPublic.ashx?bname=BeanCountry", a path built from the runtime class name.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanCountry : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string Title { get; set; }
        public string IsoCode { get; set; }
        public override String GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }
    }
}
