/*
 * Holds promotion codes with a title, category, count, validity window, status, float value, and
 * the user and date of use.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanPromotionCode : BeanBase
    {
        /// <summary>
        /// SQLite-net numbers this key on insert and writes the new value back into ID.
        /// </summary>
        [SQLite.PrimaryKey,PrimaryKeyS,SQLite.AutoIncrement]
        public int ID { get; set; }
        public int PromotionValueId { get; set; }
        public string PromotionCode { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int Category { get; set; }
        public int TransactionGroup { get; set; }
        public int Num { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int Status { get; set; }
        public float Value { get; set; }
        public DateTime? UseDate { get; set; }
        public string UseUser { get; set; }
        public string Editor { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
    }
}
