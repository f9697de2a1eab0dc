/*
 * Holds point movements per user, with links to charge, payment detail and money history ids, an
 * int amount and the running point total.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanPointHistory : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public string ID { get; set; }
        public string UserId { get; set; }
        public int ActionCategoryId { get; set; }
        public string ChargeId { get; set; }
        public string PaymentDetailtId { get; set; }
        public int Amount { get; set; }
        /// <summary>
        /// PromotionId is a plain int, so a row with no promotion holds 0.
        /// </summary>
        public int PromotionId { get; set; }
        public string MoneyHistoryId { get; set; }
        public int CurrentPoint { get; set; }
        public string Notes { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
    }
}
