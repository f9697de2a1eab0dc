/*
 * Groups discount and price totals with the order object, a login flag, worker counts and a bid
 * list for one order. It carries no SQLite key attributes and does not derive from BeanBase.
 */
namespace Alnefen.Bean
{
	using SQLite;
	using System;
	using Newtonsoft.Json;

	public class BeanSubOrder
	{
		public BeanSubOrder()
		{

		}

		public Int64 TotalPercentDiscount { get; set; }
		public Int64 PercentDiscount { get; set; }
		public Int64 PriceDiscount { get; set; }
		public Int64 TotalPriceAfterDiscount { get; set; }
		public Int64 TotalPriceDiscount { get; set; }
		public BeanOrder OrderObject { get; set; }
		public Boolean IsLogged { get; set; }
		public Int32 WorkerCount { get; set; }
		public String OrderId { get; set; }
		public String ListWorkersBid { get; set; }
		public Int32 WorkerNeedNum { get; set; }
	}
}
