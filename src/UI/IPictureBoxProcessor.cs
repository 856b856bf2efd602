using System;
using System.Drawing;

namespace LibPlantsCatalog.UI
{
	/// <summary>
	/// Single image box that can be shifted and show a remove button.
	/// </summary>
	public interface IPictureBoxProcessor : IControlPlacement, IDisposable
	{
		/// <summary>
		/// Image shown in this box.
		/// </summary>
		Image Image { get; }

		/// <summary>
		/// Moves the box left by the margin.
		/// </summary>
		void StepLeft(int margin);

		/// <summary>
		/// Истина - картинка будет отображать кнопку удаления.
		/// </summary>
		void SetBtnRemoveVisible(bool is_visible);
	}
}
