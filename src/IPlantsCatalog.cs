/*
 * Exposes the catalog's plant and property factories and its database processor, plus a reload
 * that takes a plant predicate.
 */
using LibPlantsCatalog.DatabaseLayer;
using System;

namespace LibPlantsCatalog
{
	public interface IPlantsCatalog
	{
		void DataReload(Func<PlantDynamic, bool> where);

		IPlantsFactory PlantsFactory { get; }

		IPropertyFactory ProperyFactory { get; }

		IDatabaseProcessor DatabaseProcessor { get; }

		bool ConfirmSave { get; }
	}
}
