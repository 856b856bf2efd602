using System.Collections.Generic;

namespace LibPlantsCatalog
{
	/// <summary>
	/// Holds the loaded plants and creates or removes them.
	/// </summary>
	public interface IPlantsFactory
	{
		/// <summary>
		/// Plants list.
		/// </summary>
		List<IPlantDynamic> Plants { get; }

		/// <summary>
		/// Create new plant by show properties.
		/// </summary>
		IPlantDynamic GetNewPlant(List<IPropertyDynamic> props);

		/// <summary>
		/// Create new direct plant.
		/// </summary>
		void CreatePlant(IPlantDynamic plant);

		/// <summary>
		/// Removes a plant from the factory.
		/// </summary>
		void DeletePlant(IPlantDynamic plant);
	}
}
