/*
 * Stores one named string value in SQLite as an Id-Value pair; the two-argument constructor fills
 * both fields in one step.
 */
using SQLite;

namespace Alnefen.Bean
{
	public class DBVariable
	{
		[PrimaryKey]
		[PrimaryKeyS]
		public string Id { get; set; }

		public string Value { get; set; }

		/// <summary>
		/// SQLite-net creates rows through a parameterless constructor when querying, so this one
		/// must stay.
		/// </summary>
		public DBVariable()
		{
		}

		public DBVariable(string id, string value)
		{
			this.Id = id;
			this.Value = value;
		}
	}
}
