/*
 * Holds one plant's values as a dictionary keyed by property ID, with a fresh random ID for each
 * instance. CreateValue builds a typed PropertyValue for a property definition, stores it under
 * the property's ID and seeds list and date values. GetValue then looks the value up by the
 * property or its ID and casts it to the requested type, throwing when the entry is missing or has
 * another type. A value must be created for a property before it can be read, and DeleteValue
 * drops it again.
 */
using System;
using System.Collections.Generic;

namespace LibPlantsCatalog
{
    /// <summary>
    /// Class contains plant defined by dynamic properties
    /// </summary>
    public class PlantDynamic : IPlantDynamic
    {
        #region private_fields

        /// <summary>
        /// Maps a property ID to that property's value object; the value's generic type is fixed by
        /// the property's DataTypes when the value is created.
        /// </summary>
        private Dictionary<Guid, IPropertyValue> _values_linked;
        private Guid _id;
        #endregion

        #region private_methods

        /// <summary>
        /// Create new value by definition
        /// </summary>
        /// <param name="prop"></param>
        /// <returns></returns>
        private IPropertyValue CreateValueByProperty(IPropertyDynamic prop)
        {
            IPropertyValue val = null;
            // Bool gives bool, Digit gives int, String gives string and Date gives DateTime, while
            // List and Picture both give List<string>; any other type throws.
            switch (prop.Type)
            {
                case DataTypes.Bool:
                    val = new PropertyValue<bool>();
                    break;
                case DataTypes.Digit:
                    val = new PropertyValue<int>();
                    break;
                case DataTypes.List:
                    val = new PropertyValue<List<string>>();
                    break;
                case DataTypes.Picture:
                    val = new PropertyValue<List<string>>();
                    break;
                case DataTypes.String:
                    val = new PropertyValue<string>();
                    break;
                case DataTypes.Date:
                    val = new PropertyValue<DateTime>();
                    break;
                default: throw new Exception("Type not implemented!");
            }
            return val;
        }
        #endregion

        #region constructors

        /// <summary>
        /// Starts with no values; each one must be added through CreateValue.
        /// </summary>
        public PlantDynamic()
        {
            _values_linked = new Dictionary<Guid, IPropertyValue>();
            // The ID is set only here and has no setter, so it stays fixed for the object's
            // lifetime.
            _id = Guid.NewGuid();
        }
        #endregion

        #region public_methods

        /// <summary>
        /// Create new value actual by property
        /// </summary>
        /// <param name="prop"></param>
        public void CreateValue(IPropertyDynamic prop)
        {
            var val = this.CreateValueByProperty(prop);
            // Dictionary.Add throws ArgumentException if a value for this property ID already
            // exists, so creating the same property twice fails before any seeding.
            _values_linked.Add(prop.ID, val);

            // List and Picture values start as empty lists and Date values as the current time;
            // Bool, Digit and String keep their type defaults (false, 0, null).
            switch (prop.Type)
            {
                case DataTypes.Picture: this.GetValue<List<string>>(prop).Value = new List<string>(); break;
                case DataTypes.List: this.GetValue<List<string>>(prop).Value = new List<string>(); break;
                case DataTypes.Date: this.GetValue<DateTime>(prop).Value = DateTime.Now; break;
            }
        }

        /// <summary>
        /// Delete plant value by definition
        /// </summary>
        /// <param name="prop"></param>
        public void DeleteValue(IPropertyDynamic prop)
        {
            // Removing an ID that has no value does nothing.
            _values_linked.Remove(prop.ID);
        }

        /// <summary>
        /// Get value by property definition
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="prop"></param>
        /// <returns></returns>
        public IPropertyValue<T> GetValue<T>(IPropertyDynamic prop)
        {
            IPropertyValue val = null;
            _values_linked.TryGetValue(prop.ID, out val);
            // Fails both when the ID is absent and when the stored value is not an
            // IPropertyValue<T>, e.g. GetValue<string> on a Picture property, whose value is a
            // PropertyValue<List<string>>.
            if(val == null | val as IPropertyValue<T> ==null)
                throw new Exception("No value found for this property or value type not valid!");
            return val as IPropertyValue<T>;
        }

        /// <summary>
        /// Get value by property definition
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="prop"></param>
        /// <returns></returns>
        public IPropertyValue<T> GetValue<T>(Guid prop_id)
        {
            IPropertyValue val = null;
            _values_linked.TryGetValue(prop_id, out val);
            if (val == null | val as IPropertyValue<T> ==null)
                throw new Exception("No value found for this property or value type not valid!");
            return val as IPropertyValue<T>;
        }
        #endregion

        #region public_properties

        /// <summary>
        /// <see cref="IPlantDynamic.ID"/>
        /// </summary>
        public Guid ID
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// <see cref="IPlantDynamic.Values"/>
        /// </summary>
        public Dictionary<Guid, IPropertyValue> Values
        {
            get
            {
                return _values_linked;
            }
            set
            {
                // Replaces the whole dictionary; later CreateValue and GetValue calls work on the
                // assigned object.
                _values_linked = value;
            }
        }
        #endregion
    }
}
