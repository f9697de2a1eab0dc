/*
 * Holds promotion values: an int value type with a float amount, plus author, editor, notes and
 * times. A float keeps about seven significant digits.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanPromotionValue : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public int PromotionId { get; set; }
        public int ValueType { get; set; }
        public float Value { get; set; }
        public string Author { get; set; }
        public string Editor { get; set; }
        public string Notes { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
    }
}
