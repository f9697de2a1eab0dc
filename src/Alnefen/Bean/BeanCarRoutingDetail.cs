/*
 * Holds pricing rows for a route, valid between optional start and end times: a base price,
 * several fee amounts stored as long, and two int discount values.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanCarRoutingDetail : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        /// <summary>
        /// An int of the same type as BeanCarRouting's ID; nothing here checks that a matching
        /// route exists.
        /// </summary>
        public int CarRoutingId { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// The amounts are long, so a value above the int limit of 2,147,483,647 still fits.
        /// </summary>
        public long Price { get; set; }
        public long OverFee { get; set; }
        public long NoRouteFee { get; set; }
        public long AlnefenRouteFee { get; set; }
        public long AlnefenNoRouteFee { get; set; }
        public long AlnefenRouteScheduleBidFee { get; set; }
        public long AlnefenNoRouteScheduleBidFee { get; set; }
        public long AlnefenRouteBidFee { get; set; }
        public long AlnefenNoRouteBidFee { get; set; }
        public int DiscountPaymentByCreditCard { get; set; }
        public int DiscountPaymentByAlnefenPay { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        public override String GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }
    }
}
