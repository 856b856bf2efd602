namespace LibPlantsCatalog.StartupData
{
	/// <summary>
	/// Writes startup data so the next session can restore it.
	/// </summary>
	public interface ISerializeProcessor
	{
		IStartupData Data { get; set; }

		/// <summary>
		/// Serialize path to database, current datagridmodel and current plant.
		/// </summary>
		void Serialize();
	}
}
