/*
 * Describes a service category row stored through SQLite-net, with bilingual and home-screen
 * titles, images including a separate selected-state mobile image, an optional sort order and
 * several flags. The server path is built from the runtime type name, as in BeanService.
 */
namespace Alnefen.Bean
{
	using SQLite;
	using System;
	using Newtonsoft.Json;

	public class BeanServiceCategory : BeanBase
	{
		public BeanServiceCategory()
		{

		}

		[PrimaryKey,PrimaryKeyS]		
		public Int32 ID{ get; set; }
		public Int32 ServiceCategoryId{ get; set; }
		public Int32 ParentCategoryId{ get; set; }
		public String Title{ get; set; }
		public String TitleEN{ get; set; }
		public String TitleHome{ get; set; }
		public String TitleHomeEN{ get; set; }
		public String Description{ get; set; }
		public String DescriptionEN{ get; set; }
		public Int16 Status{ get; set; }
		public String ImagePath{ get; set; }
		public String ImageMobilePath{ get; set; }
		public String ImageMobilePathSelected{ get; set; }
		public Boolean FlgSpecialLocation{ get; set; }
		public DateTime? Modified{ get; set; }
		public DateTime? Created{ get; set; }
		/// <summary>
		/// Order is nullable, so rows without a value read back as null rather than zero.
		/// </summary>
		public Int32? Order{ get; set; }
		public Boolean ManyPeople{ get; set; }
		public Boolean IsHasRecurrence{ get; set; }
		public String Image{ get; set; }

		/// <summary>
		/// Ignore keeps IsCheck out of the SQLite table, so it lives only in memory and is false on
		/// every row freshly loaded from the database.
		/// </summary>
		[Ignore]
		public bool IsCheck { get; set; }
		/// <summary>
		/// Yields "/ApiPublic.ashx?bname=BeanServiceCategory".
		/// </summary>
		public override string GetServerUrl() {
			return "/ApiPublic.ashx?bname=" + this.GetType().Name;
		}
	}
}
