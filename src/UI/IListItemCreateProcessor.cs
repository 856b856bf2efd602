/*
 * Editor for List values: seeded with starting selections, it reports chosen strings and its
 * Height for layout.
 */
using System;
using System.Collections.Generic;

namespace LibPlantsCatalog.UI
{
	public interface IListItemCreateProcessor :IControlPlacement, IDisposable
	{
		List<string> Selects { get; }

		int Height { get; }

		void SetStartupSelects(List<string> selects_st);
	}
}
