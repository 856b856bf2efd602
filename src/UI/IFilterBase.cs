using System;

namespace LibPlantsCatalog.UI
{
	/// <summary>
	/// Filter panel that builds a where condition for the grid.
	/// </summary>
	public interface IFilterBase
	{
		/// <summary>
		/// Создать элементы на панели фильтра.
		/// </summary>
		void ConstructFilter();

		/// <summary>
		/// Raised when the grid should be refreshed after filtering.
		/// </summary>
		event Refresh GridRefresh;

		/// <summary>
		/// Генератор where выражения для запроса.
		/// </summary>
		Func<PlantDynamic, bool> GetWhereCondition();

		/// <summary>
		/// Проверить фильтр. Если все с проверкой ок, то будет получено моментальное обновление таблицы.
		/// </summary>
		bool ValidateFilter();
	}
}
