/*
 * Represents a titled conversation between a customer and a worker; it marks only the SQLite
 * PrimaryKey and does not override GetServerUrl.
 */
namespace Alnefen.Bean
{
	using Newtonsoft.Json;
	using SQLite;
	using System;

	public class BeanTutorMessageConversation : BeanBase
	{
		public BeanTutorMessageConversation()
		{

		}

		[PrimaryKey]
		public Int32 ID { get; set; }
		public String Title { get; set; }
		public String CustomerId { get; set; }
		public String WorkerId { get; set; }
		public DateTime Created { get; set; }
	}
}
