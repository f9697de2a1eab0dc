/*
 * Holds a user profile as a SQLite row keyed by a string ID: identity and contact data, location
 * coordinates, account balances and points, ratings, verification codes, device details and
 * vehicle fields. Unlike BeanService or BeanSettings it does not override GetServerUrl, so it
 * keeps what BeanBase provides.
 */
namespace Alnefen.Bean
{
	using SQLite;
	using System;
	using Newtonsoft.Json;

	public class BeanUser : BeanBase
	{
		public BeanUser()
		{

		}

		/// <summary>
		/// The primary key is a string, unlike the integer IDs of the service beans.
		/// </summary>
		[PrimaryKey,PrimaryKeyS]
		public String ID { get; set; }
		public String FullName { get; set; }
		public String Alias { get; set; }
		public Boolean Gender { get; set; }
		/// <summary>
		/// Nullable dates let a missing birthday stay null instead of DateTime.MinValue; the same
		/// holds for the identity issue date, Modified and Created.
		/// </summary>
		public DateTime? Birthday { get; set; }
		public String Address { get; set; }
		public Int32 RegionId { get; set; }
		public Int32 ProvinceId { get; set; }
		public Int32 CountryId { get; set; }
		public String Birthplace { get; set; }
		/// <summary>
		/// Coordinates are single-precision floats, which hold about seven significant digits.
		/// </summary>
		public Single AdLat { get; set; }
		public Single AdLong { get; set; }
		public String Tel { get; set; }
		public String Mobile { get; set; }
		public String Fax { get; set; }
		public String Email { get; set; }
		public String Description { get; set; }
		public String IdentityNum { get; set; }
		public DateTime? IdentityIssueDate { get; set; }
		public String IdentityIssuePlace { get; set; }
		public Int32 Status { get; set; }
		public Int32 Point { get; set; }
		public Int32 PointSave { get; set; }
		/// <summary>
		/// Money fields are 64-bit, so balances beyond the Int32 limit of 2147483647 still fit.
		/// </summary>
		public Int64 Money { get; set; }
		public Int64 MoneyPromotion { get; set; }
		public Int32 Level { get; set; }
		public Int32 Rate { get; set; }
		public Int32 RateNum { get; set; }
		public String VerifyCode { get; set; }
		public Int32 FlgResetType { get; set; }
		public String RefernceCode { get; set; }
		public String MyRefernceCode { get; set; }
		public String OtpCode { get; set; }
		public String PinCode { get; set; }
		public Int32 ServiceCount { get; set; }
		public DateTime? Modified { get; set; }
		public DateTime? Created { get; set; }
		public String DeviceInfo { get; set; }
		public Int16 DeviceOS { get; set; }
		public Boolean UserBusy { get; set; }
		public Int16 LoveCount { get; set; }
		public String LevelName { get; set; }
		public String CarNumberPlates { get; set; }
		public String CarTypeName { get; set; }
	}
}
