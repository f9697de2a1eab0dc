/*
 * Holds one service row as stored in the local SQLite database, with bilingual title and
 * description, a status and type, pricing and cost fields, and image paths. Its GetServerUrl
 * override builds the endpoint path from the runtime type name, so a subclass would put its own
 * name in the query string.
 */
namespace Alnefen.Bean
{
	using SQLite;
	using System;
	using Newtonsoft.Json;

	public class BeanService : BeanBase
	{
		public BeanService()
		{

		}

		/// <summary>
		/// SQLite-net treats ID as the table's primary key; PrimaryKeyS is applied alongside it.
		/// </summary>
		[PrimaryKey,PrimaryKeyS]		
		public Int32 ID{ get; set; }
		public String Title{ get; set; }
		public String TitleEN{ get; set; }
		public String Description{ get; set; }
		public String DescriptionEN{ get; set; }
		public Int16 Status{ get; set; }
		public Int16 ServiceType{ get; set; }
		public Int32 ServiceCategory{ get; set; }
		public Int32 Price{ get; set; }
		public Int32 Sale{ get; set; }
		public Int32 PromotionId{ get; set; }
		public Int32 Rank{ get; set; }
		public Boolean FlgSpecialLocation{ get; set; }
		public String ImagePath{ get; set; }
		public String ImageMobilePath{ get; set; }
		public DateTime? Modified{ get; set; }
		public DateTime? Created{ get; set; }
		public Int64 CostService{ get; set; }
		public Int64 CostManage{ get; set; }
		public Int64 CostTransport{ get; set; }
		public Int16 MaxHours{ get; set; }
		public String Content{ get; set; }

		/// <summary>
		/// For this class the result is "/ApiPublic.ashx?bname=BeanService", so renaming the class
		/// changes the URL sent to the server.
		/// </summary>
		public override string GetServerUrl() {
			return "/ApiPublic.ashx?bname=" + this.GetType().Name;
		}
	}
}
