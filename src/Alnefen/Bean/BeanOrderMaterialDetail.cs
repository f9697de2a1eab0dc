/*
 * Holds material lines per order, each with a name, price, count, type and delete flag.
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanOrderMaterialDetail : BeanBase
    {
        /// <summary>
        /// TempID is the SQLite key and is numbered on insert. ID, which carries PrimaryKeyS, is
        /// therefore not unique in the table, and repeated IDs become separate rows.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int TempID { get; set; }

        [PrimaryKeyS]
        public int ID { get; set; }
        public string OrderId { get; set; }
        public int MaterialId { get; set; }
        public string MaterialName { get; set; }
        public Int64 Price { get; set; }
        public bool FlgDelete { get; set; }
        public int Num { get; set; }      
        public int Type { get; set; }
        public DateTime? Created { get; set; }

        public override String GetServerUrl()
        {
            return "/ApiOrder.ashx?func=getMaterialDetail";
        }
    }
}
