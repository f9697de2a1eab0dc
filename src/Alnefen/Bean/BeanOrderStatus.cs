/*
 * Holds order status titles for workers and customers, with EN forms for the customer titles,
 * fetched with the runtime class name as the bname parameter. The empty constructor adds nothing
 * beyond the default one.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanOrderStatus : BeanBase
    {
        public BeanOrderStatus() { }

        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string Title { get; set; }
        public string TitleEN { get; set; }
        public string TitleWorker { get; set; }
        public string TitleCustomer { get; set; }
        public string TitleCustomerEN { get; set; }

        public override String GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }
    }
}
