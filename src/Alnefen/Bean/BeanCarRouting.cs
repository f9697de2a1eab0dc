/*
 * Holds route rows between a departure and an arrival province, with optional station ids at each
 * end. Its fetch address is built from the runtime class name.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanCarRouting : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string Title { get; set; }
        public int ServiceCategoryId { get; set; }
        public int DepartureProvince { get; set; }
        public int ArrivalProvince { get; set; }
        /// <summary>
        /// Nullable, so a route with no station stores NULL rather than 0, unlike the province
        /// fields, which read 0 when unset.
        /// </summary>
        public int? DepartureStationId { get; set; }
        public int? ArrivalStationId { get; set; }
        public int? LongWay { get; set; }
        public string Notes { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        public override String GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }
    }
}
