using System;
using System.Collections.Generic;
using System.Drawing;

namespace LibPlantsCatalog.UI
{
	/// <summary>
	/// Row of picture boxes for a picture property's images.
	/// </summary>
	public interface IPictureBoxListProcessor :IControlPlacement, IDisposable
	{
		/// <summary>
		/// Current images.
		/// </summary>
		List<IPictureBoxProcessor> ImageBoxes { get; }

		/// <summary>
		/// Images currently shown, read back when saving.
		/// </summary>
		List<Image> Images { get; }

		/// <summary>
		/// Установить стартовый набор.
		/// </summary>
		void SetStartupImages(List<Image> images);
	}
}
