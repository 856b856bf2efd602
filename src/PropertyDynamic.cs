using System;

namespace LibPlantsCatalog
{
    /// <summary>
    /// Class containing dynamic properties
    /// </summary>
    public class PropertyDynamic:IPropertyDynamic,IDataTypes
    {
        #region private_fields
        /// <summary>
        /// Name of property, must not be null!
        /// </summary>
        private string _name;
        
        /// <summary>
        /// Data type of property <see cref="IDataTypes"/>
        /// </summary>
        private DataTypes _type;
        
        /// <summary>
        /// Id of property
        /// </summary>
        private Guid _id;
        #endregion

        #region public_constructors
        public PropertyDynamic(string name,DataTypes type)
        {
            // Rejects null or empty names; whitespace-only names are accepted.
            if (string.IsNullOrEmpty(name))
            {
                throw new Exception("Please type in propery name!");
            }
            _name = name;
            _type = type;
            // Each definition gets a new id, which plant values use as their key.
            _id = Guid.NewGuid();
        }
        #endregion

        #region public_properties
        /// <summary>
        /// <see cref="IPropertyDynamic.Name"/>
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// <see cref="IDataTypes.Type"/>
        /// </summary>
        public DataTypes Type
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// <see cref="IPropertyDynamic.ID"/>
        /// </summary>
        public Guid ID
        {
            get
            {
                return _id;
            }
        }
        #endregion
    }
}
