/*
 * Serializable startup state that holds the database path.
 */
using System.Runtime.Serialization;

namespace LibPlantsCatalog.StartupData
{
	public interface IStartupData :ISerializable
	{
		string Database_path { get; }
	}
}
