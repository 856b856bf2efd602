using System;

namespace LibPlantsCatalog.DatabaseLayer
{
	/// <summary>
	/// Persistence for properties and items in the catalogue database.
	/// </summary>
	public interface IDatabaseProcessor
	{
		/// <summary>
		/// Load state of application.
		/// </summary>
		/// <param name="db_path"></param>
		/// <param name="pl_fact"></param>
		/// <param name="prop_fact"></param>
		void Load(string db_path, out IPlantsFactory pl_fact, out IPropertyFactory prop_fact, bool prepare_temporary, int pagenum, Func<PlantDynamic, bool> where);

		/// <summary>
		/// Save state of application.
		/// </summary>
		void Save(string db_path);

		/// <summary>
		/// Removes a property definition from the database.
		/// </summary>
		void DeleteProperty(IPropertyDynamic prop);

		void AddProperty(IPropertyDynamic prop);

		/// <summary>
		/// Writes an item's current values to the database.
		/// </summary>
		void EditItem(IPlantDynamic item);

		void AddItem(IPlantDynamic item);

		void DeleteItem(IPlantDynamic item);

		/// <summary>
		/// Count of items stored in the database.
		/// </summary>
		int GetItemsCount();
	}
}
