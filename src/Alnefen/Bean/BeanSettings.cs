/*
 * Stores settings as key-value rows in SQLite, keyed by the string KEY, with a description, a
 * device number and a modification time; the server path uses the type name.
 */
namespace Alnefen.Bean
{
	using SQLite;
	using System;
	using Newtonsoft.Json;

	public class BeanSettings : BeanBase
	{
		public BeanSettings()
		{

		}

		[PrimaryKey,PrimaryKeyS]		
		public String KEY{ get; set; }
		public String VALUE{ get; set; }
		public String DESC{ get; set; }
		public Int32 DEVICE{ get; set; }
		public DateTime? Modified{ get; set; }

		public override string GetServerUrl() {
			return "/ApiPublic.ashx?bname=" + this.GetType().Name;
		}
	}
}
