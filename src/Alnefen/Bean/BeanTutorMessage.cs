/*
 * Models one message in a conversation, linked by MessConversationId and an order id, stored in
 * SQLite under ID. Unlike the public beans, its server path is a fixed tutor endpoint with an
 * empty query string.
 */
namespace Alnefen.Bean
{
	using Newtonsoft.Json;
	using SQLite;
	using System;

	public class BeanTutorMessage : BeanBase
	{
		public BeanTutorMessage()
		{

		}

		[PrimaryKey]
		[PrimaryKeyS]
		public Int32 ID { get; set; }
		public String Content { get; set; }
		public Int32 MessConversationId { get; set; }
		public Int32 Type { get; set; }
		public String OrderId { get; set; }
		public String Author { get; set; }
		public DateTime Modified { get; set; }
		public DateTime Created { get; set; }

		public override string GetServerUrl()
		{
			return "/ApiTutor.ashx?";
		}
	}
}
