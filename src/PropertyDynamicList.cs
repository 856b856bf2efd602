/*
 * Defines a property that carries a fixed set of selectable strings, which are checked and copied
 * at construction.
 */
using System;
using System.Collections.Generic;

namespace LibPlantsCatalog
{
    /// <summary>
    /// Property definition with list of definition
    /// </summary>
    public class PropertyDynamicList : PropertyDynamic, IPropertyDynamicList
    {
        #region private_fields

        /// <summary>
        /// String lists of current prop
        /// </summary>
        private List<string> _selections;
        #endregion

        #region public_constructors

        public PropertyDynamicList(string name,DataTypes type,List<string>selections):base(name,type)
        {
            // The base constructor runs first, so an empty name fails before the selections are
            // checked; a null or empty list is then rejected.
            if (selections == null || selections.Count == 0)
            {
                throw new Exception("Please add some values to your selection list!");
            }
            // Copied so later changes to the caller's list do not alter this property.
            _selections = new List<string>(selections);
        }
        #endregion

        #region public_properties

        /// <summary>
        /// <see cref="IPropertyDynamicList.Selections"/>
        /// </summary>
        public List<string> Selections
        {
            get
            {
                return _selections;
            }
        }
        #endregion
    }
}
