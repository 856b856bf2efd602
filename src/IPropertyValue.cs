namespace LibPlantsCatalog
{
	/// <summary>
	/// Typed view of a property value; T must match the property's DataTypes.
	/// </summary>
	public interface IPropertyValue<T>: IPropertyValue
	{
		new T Value { get; set; }
	}
}
