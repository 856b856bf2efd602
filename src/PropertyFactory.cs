/*
 * Keeps the catalog's list of property definitions and creates new ones. Each newly created
 * property gets a value in every plant of the linked plants factory.
 */
using System.Collections.Generic;

namespace LibPlantsCatalog
{
    /// <summary>
    /// Property factory
    /// </summary>
    public class PropertyFactory : IPropertyFactory
    {
        #region privtae_fields

        /// <summary>
        /// List of properties in the factory
        /// </summary>
        private List<IPropertyDynamic> _properties;

        /// <summary>
        /// Plants factory for assoc property
        /// </summary>
        private readonly IPlantsFactory _plants_fact;
        #endregion

        #region constructors
        public PropertyFactory(IPlantsFactory plants_fact,List<IPropertyDynamic> properties)
        {
            // The incoming list is copied, but the Properties getter hands out this internal list
            // itself.
            _properties = new List<IPropertyDynamic>(properties);
            _plants_fact = plants_fact;
        }
        #endregion

        #region public_properties

        /// <summary>
        /// <see cref="IPropertyFactory.Properties"/>
        /// </summary>
        public List<IPropertyDynamic> Properties
        {
            get
            {
                return _properties;
            }
        }
        #endregion

        #region public_methods

        /// <summary>
        /// <see cref="IPropertyFactory.CreateProperty"/>
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="selections"></param>
        /// <returns></returns>
        public IPropertyDynamic CreateProperty(string name,DataTypes type,List<string> selections=null)
        {
            IPropertyDynamic prop = null;
            // Only List properties use selections, and they must receive a non-empty list; for any
            // other type the argument is ignored.
            if (type == DataTypes.List)
            {
                prop = new PropertyDynamicList(name, type, selections);
            }
            else prop = new PropertyDynamic(name, type);
            
            // Each existing plant gets a default value for the new property right away, so
            // GetValue works for it on all current plants. The property is only returned here;
            // Properties is not changed by this method.
            foreach (var plant in _plants_fact.Plants)
            {
                plant.CreateValue(prop);
            }
            return prop;
        }
        #endregion
    }
}
