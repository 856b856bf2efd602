using System;

namespace LibPlantsCatalog.UI
{
	/// <summary>
	/// Combo box wrapper exposing the selected text.
	/// </summary>
	public interface IComboBoxProcessor :IControlPlacement, IDisposable
	{
		/// <summary>
		/// Selected item.
		/// </summary>
		string Selected { get; }
	}
}
