/*
 * Stores one action record per row, keyed by a string ID that carries both the SQLite PrimaryKey
 * and the PrimaryKeyS markers; Created is nullable, so a row with no time stores NULL.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace Alnefen.Bean
{
    public class BeanActionHistory : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public string ID { get; set; }
        public string UserId { get; set; }
        public int ActionCategoryId { get; set; }
        public string ResourceId { get; set; }
        public int ResourceCategoryId { get; set; }
        public DateTime? Created { get; set; }
        public string IP { get; set; }
        public string DeviceName { get; set; }
        public string AppName { get; set; }
        public string Platform { get; set; }
    }
}
