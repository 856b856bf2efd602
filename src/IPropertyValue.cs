namespace LibPlantsCatalog
{
	/// <summary>
	/// A property value as an item keeps it; read it through IPropertyValue{T}.
	/// </summary>
	public interface IPropertyValue
	{
	}

	/// <summary>
	/// Typed view of a property value; T must match the property's DataTypes.
	/// </summary>
	public interface IPropertyValue<T>: IPropertyValue
	{
		T Value { get; set; }
	}
}
