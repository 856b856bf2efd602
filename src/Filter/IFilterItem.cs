using LibPlantsCatalog.UI;
using System;

namespace LibPlantsCatalog.Filter
{
	/// <summary>
	/// One filter criterion; only active items contribute conditions.
	/// </summary>
	public interface IFilterItem : IControlPlacement, IDisposable
	{
		bool IsActive{ get; }

		/// <summary>
		/// Очистить проверку фильтра.
		/// </summary>
		void ClearAllUI();

		/// <summary>
		/// проверить фильтр по критерию.
		/// </summary>
		void ValidateFilter();

		/// <summary>
		/// Predicate for this criterion over plants.
		/// </summary>
		Func<PlantDynamic, bool> GetWhereCondition();

	}
}
