using System.Collections.Generic;

namespace LibPlantsCatalog
{
    /// <summary>
    /// Plants factory class
    /// </summary>
    public class PlantsFactoty : IPlantsFactory
    {
        /// <summary>
        /// List of plant assoc with current instance of catalog
        /// </summary>
        private List<IPlantDynamic> _plants;
        public PlantsFactoty(List<IPlantDynamic> plants)
        {
            // The input list is copied, so adding or removing plants later does not change the
            // caller's list.
            _plants = new List<IPlantDynamic>(plants);
        }

        /// <summary>
        /// <see cref="IPlantsFactory.Plants"/>
        /// </summary>
        public List<IPlantDynamic> Plants
        {
            get
            {
                return _plants;
            }
        }

        /// <summary>
        /// <see cref="IPlantsFactory.GetNewPlant"/>
        /// </summary>
        /// <returns></returns>
        public IPlantDynamic GetNewPlant(List<IPropertyDynamic> props)
        {
            // The new plant is not added to Plants; CreatePlant must be called for that.
            IPlantDynamic plant = new PlantDynamic();
            foreach(var prop in props)
            {
                plant.CreateValue(prop);
            }
            return plant;
        }

        /// <summary>
        /// Create plant method
        /// </summary>
        /// <param name="plant"></param>
        public void CreatePlant(IPlantDynamic plant)
        {
            // Duplicates are not checked, so the same plant can be added twice.
            _plants.Add(plant);
        }

        /// <summary>
        /// Delete plant method
        /// </summary>
        /// <param name="plant"></param>
        public void DeletePlant(IPlantDynamic plant)
        {
            // Removes by reference equality, and only the first occurrence.
            _plants.Remove(plant);
        }
    }
}
