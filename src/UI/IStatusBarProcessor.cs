using System;

namespace LibPlantsCatalog.UI
{
	/// <summary>
	/// Status strip for user messages.
	/// </summary>
	public interface IStatusBarProcessor : IControlPlacement, IDisposable
	{
		/// <summary>
		/// Show message in status bar.
		/// </summary>
		void ShowMessage(string message, MessageTypes type);

		/// <summary>
		/// Clear status bar.
		/// </summary>
		void ClearBar();
	}
}
