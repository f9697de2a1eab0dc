/*
 * Records a voucher assigned to a user, with its code, texts and value, plus the maximum number of
 * applications and the number used so far. It has SQLite key attributes on ID but does not derive
 * from BeanBase.
 */
namespace Alnefen.Bean
{
	using SQLite;
	using System;
	using Newtonsoft.Json;

	public class BeanVourcherUser
	{
		public BeanVourcherUser()
		{

		}

		[PrimaryKey,PrimaryKeyS]		
		public Int32 ID{ get; set; }
		public String UserId{ get; set; }
		public Int32 VoucherId{ get; set; }
		public Int32 ApplyNumMax{ get; set; }
		public Int32 ApplyNum{ get; set; }
		public Int32 Status{ get; set; }
		public String VoucherCode{ get; set; }
		public String Title{ get; set; }
		public String Descriptions{ get; set; }
		public String DescriptionCondition{ get; set; }
		public Int64 Value{ get; set; }
		public DateTime? Modified{ get; set; }
		public DateTime? Created{ get; set; }

	}
}
