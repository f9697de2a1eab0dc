/*
 * Holds money movements per user: an action category with its title, links to transaction, charge
 * and payment detail ids, an int amount, an optional promotion and the money balance.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanMoneyHistory : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public string ID { get; set; }
        public string UserId { get; set; }
        public int ActionCategoryId { get; set; }
        public string ActionCategoryTitle { get; set; }
        public string TransactionId { get; set; }
        public string ChargeId { get; set; }
        public string PaymentDetailtId { get; set; }
        public int Amount { get; set; }
        public int? PromotionId { get; set; }
        /// <summary>
        /// CurrentMoney is nullable, so a row without a balance stores NULL rather than 0.
        /// </summary>
        public int? CurrentMoney { get; set; }
        public string Notes { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }

        public override String GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }
    }
}
