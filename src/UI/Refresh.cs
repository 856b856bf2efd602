namespace LibPlantsCatalog.UI
{
	/// <summary>
	/// Обновляем все, начиная с текущей страницы и конца.
	/// </summary>
	public delegate void Refresh (bool some_var, bool some_var1);
}
