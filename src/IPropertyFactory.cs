using System.Collections.Generic;

namespace LibPlantsCatalog
{
	/// <summary>
	/// Holds the defined properties and creates new ones.
	/// </summary>
	public interface IPropertyFactory
	{
		/// <summary>
		/// Props.
		/// </summary>
		List<IPropertyDynamic> Properties { get; }

		/// <summary>
		/// Create property.
		/// </summary>
		IPropertyDynamic CreateProperty(string name, DataTypes type, List<string> selections = null);
	}
}
