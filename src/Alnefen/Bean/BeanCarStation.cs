/*
 * Holds station rows with an address, an optional point and radius, a station type id and a
 * status, fetched from a path built from the class name.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanCarStation : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string Title { get; set; }
        public int? ProvinceId { get; set; }
        public int? RegionId { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// A single-precision float keeps about seven significant digits, so a longitude such as
        /// 105.8342 is stored near, but not exactly at, the value sent; null means no point is set.
        /// </summary>
        public float? AdLat { get; set; }
        public float? AdLong { get; set; }
        public int? Radius { get; set; }
        public int StationTypeId { get; set; }
        public int Status { get; set; }
        public string Notes { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        public override String GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }
    }
}
