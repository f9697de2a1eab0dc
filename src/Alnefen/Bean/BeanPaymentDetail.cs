/*
 * Holds payment lines keyed by a string ID, each tied to an order string, with an int amount, an
 * int payment method and notes.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanPaymentDetail : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public string ID { get; set; }
        public string OrderId { get; set; }
        public int Amount { get; set; }
        public int PaymentMethod { get; set; }
        public string Notes { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
    }
}
