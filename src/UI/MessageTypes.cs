namespace LibPlantsCatalog.UI
{
	/// <summary>
	/// Возможные типы сообщений.
	/// </summary>
	public enum MessageTypes
	{
		/// <summary>
		/// Shown on failed actions.
		/// </summary>
		Error,
		Warning,

		/// <summary>
		/// Успешная операция.
		/// </summary>
		Success
	}
}
