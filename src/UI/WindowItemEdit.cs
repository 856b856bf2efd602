/*
 * Builds an edit form for one plant: a label and a typed editor control for each catalog property,
 * stacked down a scrolling panel, then an Edit button. The constructor reads each property's
 * current value into its control and records which property the control belongs to. The button
 * handler reads the controls back into the plant's values, passes the plant to the database
 * processor, sets Changed and closes the form. Any error message is shown in the status bar and
 * the form stays open.
 */
using LibPlantsCatalog;
using LibPlantsCatalog.ImageExtends;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LibPlantsCatalog.UI
{
	/// <summary>
	/// Changed is set only after an edit reaches the database processor, so the owner can check it
	/// once the form closes.
	/// </summary>
	public class WindowItemEdit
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
		/// current item.
		/// </summary>
		Guid _item_edit;

		/// <summary>
		/// Button edit item.
		/// </summary>
		IControlPlacement _btn_create;

		/// <summary>
		/// Controllers
		/// </summary>
		Dictionary<IControlPlacement, IPropertyDynamic> _controls;

		/// <summary>
		/// is this window changed.
		/// </summary>
		private bool _changed;

		/// <summary>
		/// is this window changed.
		/// </summary>
		public bool Changed { get => _changed; set => _changed = value; }

		/// <summary>
		/// Throws when no plant in the factory has item_id, before any control is created.
		/// </summary>
		public WindowItemEdit(Form basic, Guid item_id)
		{
			var item = PlantsCatalog.Instance.PlantsFactory.Plants.Where(pl => pl.ID.Equals(item_id)).FirstOrDefault();
			if(item == null)
			{
				throw new Exception("Item is not specified..");
			}
			_item_edit = item_id;
			_controls = new Dictionary<IControlPlacement, IPropertyDynamic>();
			// The panel fills the form and scrolls, since the editor stack can grow taller than
			// the window.
			_panel = new ControlPlacement(DockStyle.Fill, 0, basic, new Panel());
			(_panel.UIElement as Panel).AutoScroll = true;
			_status_bar = new StatusBarProcessor(DockStyle.Bottom, 20, basic);
			// offset is the running top coordinate. For example, starting at 20, a String property
			// puts its label at 20, its textbox at 40 and the next label at 80; a Picture property
			// there puts its label at 80, its pictures at 100 and the next label at 240.
			int offset = 20;
			foreach(var prop in PlantsCatalog.Instance.ProperyFactory.Properties)
			{
				var lbl = new StaticLabelProcessor(10, offset, 20, 100, _panel.UIElement, prop.Name);
				offset += 20;
				IControlPlacement main_control = null;
				switch(prop.Type)
				{
					case DataTypes.Bool:
						main_control = new ControlPlacement(10, offset, 20, 200, _panel.UIElement, new CheckBox());
						(main_control.UIElement as CheckBox).Checked = item.GetValue<bool>(prop).Value;
						break;
					case DataTypes.String:
						main_control = new ControlPlacement(10, offset, 20, 200, _panel.UIElement, new TextBox());
						(main_control.UIElement as TextBox).Text = item.GetValue<string>(prop).Value;
						break;
					// Digit values are ints shown as decimal text; the click handler parses them
					// back.
					case DataTypes.Digit:
						main_control = new ControlPlacement(10, offset, 20, 200, _panel.UIElement, new TextBox());
						(main_control.UIElement as TextBox).Text = item.GetValue<int>(prop).Value.ToString();
						break;
					case DataTypes.Picture:
						// Picture values are kept as a list of strings; GetImagesList turns them
						// into images here, and SaveImages turns images back into strings on
						// click.
						var picturebox = new PictureBoxListProcessor(10, offset, 100, 100, _panel.UIElement);
						picturebox.SetStartupImages(item.GetValue<List<string>>(prop).Value.GetImagesList());
						main_control = picturebox;
						offset = offset + 100;
						break;
					case DataTypes.List:
						// The List editor is given the property's allowed Selections, which needs
						// the property to implement IPropertyDynamicList.
						var list = new ListItemCreateProcessor(10, offset, 0, 0, _panel.UIElement, (prop as IPropertyDynamicList).Selections);
						list.SetStartupSelects(item.GetValue<List<string>>(prop).Value);
						offset = offset + list.Height;
						main_control = list;
						break;

					case DataTypes.Date:
						main_control = new ControlPlacement(10, offset, 20, 200, _panel.UIElement, new DateTimePicker());
						(main_control.UIElement as DateTimePicker).Value = item.GetValue<DateTime>(prop).Value;
						break;

					default:
						throw new Exception("Not implemented!");
				}
				// The control is the key so the click handler can map each editor back to its
				// property.
				_controls.Add(main_control, prop);
				offset = offset + 40;
			}
			_btn_create = new ControlPlacement(10, offset, 25, 100, _panel.UIElement, new Button());
			_btn_create.UIElement.Text = "Edit item";
			(_btn_create.UIElement as Button).Click += property_edit_callback;
		}

		/// <summary>
		/// Writes every editor back into the plant in two passes, then stores it.
		/// </summary>
		private void property_edit_callback(object sender, EventArgs e)
		{
			try
			{
				// The plant is found again by ID rather than kept from the constructor, so a plant
				// gone meanwhile gives an error instead of an edit.
				var item = PlantsCatalog.Instance.PlantsFactory.Plants.Where(pl => pl.ID.Equals(_item_edit)).FirstOrDefault();
				if(item == null)
				{
					throw new Exception("Item is not specified..");
				}
				// Every digit is checked before any value is set, so a bad one leaves the item as it
				// was.
				foreach(var digit in _controls.Where(c => c.Value.Type == DataTypes.Digit))
				{
					if(!int.TryParse(digit.Key.UIElement.Text, out _))
					{
						throw new Exception($"Please type in digit value in property named {digit.Value.Name}");
					}
				}
				foreach(var currect_item in _controls)
				{
					switch(currect_item.Value.Type)
					{
						case DataTypes.Picture:
							var listpb = currect_item.Key as IPictureBoxListProcessor;
							// SaveImages turns the current images into the strings stored as the
							// Picture value.
							item.GetValue<List<string>>(currect_item.Value).Value = new List<string>(listpb.Images.SaveImages());
							break;
						case DataTypes.Bool:
							var cb = currect_item.Key.UIElement as CheckBox;
							item.GetValue<bool>(currect_item.Value).Value = cb.Checked;
							break;
						case DataTypes.Date:
							var dtb = currect_item.Key.UIElement as DateTimePicker;
							item.GetValue<DateTime>(currect_item.Value).Value = dtb.Value;
							break;
						case DataTypes.Digit:
							var tb = currect_item.Key.UIElement as TextBox;
							// Bad numeric text was refused above, before any value was set.
							item.GetValue<int>(currect_item.Value).Value = int.Parse(tb.Text);
							break;

						case DataTypes.String:
							var stb = currect_item.Key.UIElement as TextBox;
							item.GetValue<string>(currect_item.Value).Value = stb.Text;
							break;

						case DataTypes.List:
							var ei = currect_item.Key as IListItemCreateProcessor;
							item.GetValue<List<string>>(currect_item.Value).Value = ei.Selects;
							break;

						default:
							throw new Exception("Not implemented!");
					}
				}

				// The plant goes to EditItem only after all values are set. Changed is set before
				// closing, and closing needs the button's parent to be the panel and the panel's
				// parent to be the form.
				PlantsCatalog.Instance.DatabaseProcessor.EditItem(item);
				Changed = true;
				(((sender as Control).Parent as Panel).Parent as Form).Close();
			}
			catch (Exception ee)
			{
				_status_bar.ShowMessage(ee.Message, MessageTypes.Error);
			}
		}
	}
}
