/*
 * Holds one charge per row under a string ID: the amount, the payment method, and the request and
 * response texts of both payment and refund, with author, editor and times.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace Alnefen.Bean
{
    public class BeanCharge : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public String ID { get; set; }
        public String UserId { get; set; }
        /// <summary>
        /// An int, so a single charge is limited to 2,147,483,647.
        /// </summary>
        public int Amount { get; set; }
        public int PaymentMethod { get; set; }
        public string RequestPayment { get; set; }
        public string ResponePayment { get; set; }
        public string RequestRefund { get; set; }
        public string ResponeRefund { get; set; }
        public string EditReason { get; set; }
        public string Notes { get; set; }
        public string Author { get; set; }
        public string Editor { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
    }
}
