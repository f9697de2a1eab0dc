/*
 * Holds income rows tied to an order: customer and service names, action and bonus names in two
 * languages, and long amounts for the bonus, the service and the material.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanIncomeItem : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public string ID { get; set; }
        public string OrderId { get; set; }
        public int Status { get; set; }
        public string CustomerName { get; set; }
        public string ServicesName { get; set; }
        public string ActionName { get; set; }
        public string ActionNameEN { get; set; }
        public string WorkerBonusName { get; set; }
        public string WorkerBonusNameEN { get; set; }
        public long WorkerPriceBonus { get; set; }
        public long PriceService { get; set; }
        public long PriceMaterial { get; set; }
        /// <summary>
        /// FeeCharge is nullable, so a row with no fee stores NULL. StartDate is a plain DateTime
        /// and reads as DateTime.MinValue when it is never set.
        /// </summary>
        public long? FeeCharge { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? Created { get; set; }
        public override String GetServerUrl()
        {
            return "/ApiUser.ashx";
        }
    }
}
