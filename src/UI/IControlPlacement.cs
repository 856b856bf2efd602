/*
 * Wraps one Windows Forms control, reached through UIElement.
 */
using System;
using System.Windows.Forms;

namespace LibPlantsCatalog.UI
{
	public interface IControlPlacement :IDisposable
	{
		Control UIElement { get; }
	}
}
