namespace LibPlantsCatalog
{
    /// <summary>
    /// Class contains values of properties
    /// </summary>
    public class PropertyValue<T> : IPropertyValue<T>
    {
        #region public_constructors
        /// <summary>
        /// Value starts at default(T), which is null for reference types.
        /// </summary>
        public PropertyValue()
        {

        }
        #endregion

        /// <summary>
        /// Private class value
        /// </summary>
        private T _value;

        /// <summary>
        /// <see cref="IPropertyValue{T}.Value"/>
        /// </summary>
        public T Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
