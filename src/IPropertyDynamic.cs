using System;

namespace LibPlantsCatalog
{
	/// <summary>
	/// User-defined property; its ID is the key used by item values.
	/// </summary>
	public interface IPropertyDynamic: IDataTypes
	{
		/// <summary>
		/// Property name.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Property id.
		/// </summary>
		Guid ID { get; }
	}
}
