/*
 * List-type control reporting its selected strings, with Clear to reset it.
 */
using System;
using System.Collections.Generic;

namespace LibPlantsCatalog.UI
{
	public interface IListTypeProcessor :IControlPlacement, IDisposable
	{
		List<string> Selects { get; }

		/// <summary>
		/// очистить cb.
		/// </summary>
		void Clear();
	}
}
