/*
 * Carries a device's id, push token, OS code and app version; it has no SQLite attributes and no
 * primary key.
 */
namespace Alnefen.Bean
{
	using SQLite;
	using System;
	using Newtonsoft.Json;

	public class DeviceInfo 
	{
		public DeviceInfo()
		{

		}

		public String DeviceId { get; set; }
		public String DevicePushToken { get; set; }
		public Int16 DeviceOS { get; set; }
		public String AppVersion { get; set; }
	}
}
