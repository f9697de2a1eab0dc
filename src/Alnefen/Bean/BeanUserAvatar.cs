/*
 * Pairs a user ID with an avatar file name; it carries no SQLite attributes.
 */
namespace Alnefen.Bean
{
	using Newtonsoft.Json;
	using System;

	public class BeanUserAvatar 
	{
		public BeanUserAvatar()
		{

		}

		public String UserID { get; set; }
		public String FileName { get; set; }
	}
}
