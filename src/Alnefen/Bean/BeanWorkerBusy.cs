/*
 * Holds a worker-busy record linking a user to an order, with content, assignee, status and notes,
 * stored in SQLite under a string ID. It derives from BeanBase without overriding the server path.
 */
namespace Alnefen.Bean
{
	using SQLite;
	using System;
	using Newtonsoft.Json;

	public class BeanWorkerBusy : BeanBase
	{
		public BeanWorkerBusy()
		{

		}

		[PrimaryKey,PrimaryKeyS]		
		public String ID{ get; set; }
		public String UserId{ get; set; }
		public String OrderId{ get; set; }
		public String Content{ get; set; }
		public String AssignedTo{ get; set; }
		public Int32 Status{ get; set; }
		public String Notes{ get; set; }
		public DateTime? Modified{ get; set; }
		public DateTime? Created{ get; set; }

	}
}
