/*
 * Holds provinces with a country id and two titles, fetched from
 * "/ApiPublic.ashx?bname=BeanProvince" because the path uses the runtime class name.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanProvince : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public int CountryId { get; set; }
        public string Title { get; set; }
        public string TitleCommon { get; set; }
        public override String GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }
    }
}
