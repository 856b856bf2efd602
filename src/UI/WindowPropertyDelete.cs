/*
 * Builds a form for deleting a catalog property: a combo box of property names and a Delete
 * button. Each entry pairs a property's name with its ID. On click, the selected ID is matched
 * back to a property and passed to DeleteProperty, and the list is rebuilt. Errors, including no
 * selection, appear in the status bar; success sets Changed.
 */
using LibPlantsCatalog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LibPlantsCatalog.UI
{
	public class WindowPropertyDelete
	{
		/// <summary>
		/// Status bar
		/// </summary>
		IStatusBarProcessor _status_bar;

		/// <summary>
		/// Panel
		/// </summary>
		IControlPlacement _panel;

		/// <summary>
		/// Combobox by property name
		/// </summary>
		IComboBoxProcessor _select_name;

		/// <summary>
		/// Button delete
		/// </summary>
		IControlPlacement _btn_delete;

		/// <summary>
		/// Label name.
		/// </summary>
		IControlPlacement _lbl_name;

		/// <summary>
		/// is this window changed.
		/// </summary>
		private bool _changed;

		/// <summary>
		/// is this window changed.
		/// </summary>
		public bool Changed { get => _changed; set => _changed = value; }

		public WindowPropertyDelete(Form basic)
		{
			_status_bar = new StatusBarProcessor(DockStyle.Bottom, 20, basic);
			_panel = new ControlPlacement(DockStyle.Fill, 0, basic, new Panel());
			_lbl_name = new StaticLabelProcessor(10, 10, 20, 100, _panel.UIElement, "Property name : ");
			_select_name = new ComboBoxProcessor(10, 40, 20, 200, _panel.UIElement);
			RefreshListProperties();
			_btn_delete = new ControlPlacement(10, 80, 25, 100, _panel.UIElement, new Button());
			_btn_delete.UIElement.Text = "Delete property";
			(_btn_delete.UIElement as Button).Click += property_delete_callback;
		}

		/// <summary>
		/// Clears the combo and calls DataReload(null) before reading the property list, so the
		/// entries come from the reloaded factory.
		/// </summary>
		private void RefreshListProperties()
		{
			var cb = _select_name.UIElement as ComboBox;
			cb.Items.Clear();
			PlantsCatalog.Instance.DataReload(null);
			IEnumerable<CbItem> items = PlantsCatalog.Instance.ProperyFactory.Properties.Select(pl => new CbItem() { Name = pl.Name, Value = pl.ID });

			cb.Items.AddRange(items.ToArray());
		}

		private void property_delete_callback(object sender, EventArgs e)
		{
			try
			{
				ComboBox cb = _select_name.UIElement as ComboBox;
				CbItem sitem = cb.SelectedItem as CbItem;
				if(sitem == null)
				{
					throw new Exception("Selected item not found!");
				}

				// Matching by ID, not name, lets duplicate names still resolve to the chosen
				// property.
				var property = PlantsCatalog.Instance.ProperyFactory.Properties.Where(pr => pr.ID.Equals(sitem.Value)).FirstOrDefault();
				if(property == null)
				{
					throw new Exception("Property not found!");
				}

				PlantsCatalog.Instance.DatabaseProcessor.DeleteProperty(property);
				// Rebuilding drops the deleted name and leaves nothing selected.
				RefreshListProperties();
				Changed = true;
				_status_bar.ShowMessage("Property deleted.", MessageTypes.Success);
			}
			catch (Exception ee)
			{
				_status_bar.ShowMessage(ee.Message, MessageTypes.Error);
			}
		}
	}
}
