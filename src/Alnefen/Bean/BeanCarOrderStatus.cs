/*
 * Holds status rows keyed by an int ID, with separate worker and customer titles, each in a plain
 * and an EN form.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanCarOrderStatus : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string Title { get; set; }
        public string TitleEN { get; set; }
        public string TitleWorker { get; set; }
        public string TitleWorkerEN { get; set; }
        public string TitleCustomer { get; set; }
        public string TitleCustomerEN { get; set; }
        public string Desc { get; set; }
        public DateTime? Modified { get; set; }
        /// <summary>
        /// Builds the path from the runtime type name, giving
        /// "/ApiPublic.ashx?bname=BeanCarOrderStatus" here, so renaming the class changes the
        /// address.
        /// </summary>
        public override String GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }
    }
}
