using System;
using System.Collections.Generic;
using System.Linq;

namespace LibPlantsCatalog
{
	/// <summary>
	/// Plant item whose values are keyed by property ID, typed on access through GetValue.
	/// </summary>
	public interface IPlantDynamic
	{
		/// <summary>
		/// Add new value to item.
		/// </summary>
		void CreateValue(IPropertyDynamic prop);

		/// <summary>
		/// Delete value from item.
		/// </summary>
		void DeleteValue(IPropertyDynamic prop);

		/// <summary>
		/// Get value.
		/// </summary>
		IPropertyValue<T> GetValue<T>(IPropertyDynamic prop);

		/// <summary>
		/// Get value.
		/// </summary>
		IPropertyValue<T> GetValue<T>(Guid prop_id);

		/// <summary>
		/// Raw values keyed by property ID.
		/// </summary>
		Dictionary<Guid, IPropertyValue> Values { get; set; }

		Guid ID { get; }
	}
}
