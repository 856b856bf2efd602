namespace LibPlantsCatalog.UI
{
	/// <summary>
	/// Обновляем все, начиная с текущей страницы и конца.
	/// </summary>
	public delegate void Refresh (bool filter_refresh, bool index_refresh);
}
