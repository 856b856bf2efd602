/*
 * Builds a scrolling form for entering one new catalogue item, with one input per property defined
 * by the catalogue's property factory. The constructor lays out a label and an input for each
 * property, records which property each input belongs to, and adds a create button below them.
 * Pressing the button builds a new plant, copies every input into that property's value, stores
 * the item through the database processor, sets Changed and closes the host form. Any error stops
 * the process and shows on the status bar instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LibPlantsCatalog.UI
{
    public class WindowItemCreate : IDisposable
    {
        private IStatusBarProcessor _status_bar;
        private IControlPlacement _panel;


        private IControlPlacement _btn_create;

        /// <summary>
        /// Maps each input placement to the property it edits. The create callback walks this map
        /// to copy values across by property type.
        /// </summary>
        private Dictionary<IControlPlacement, IPropertyDynamic> _controls;

        /// <summary>
        /// Set only after an item is stored, so the caller can tell after the form closes whether
        /// anything was added.
        /// </summary>
        private bool _is_changed;
        public bool Changed { get => _is_changed; set => _is_changed = value; }

        /// <summary>
        /// Reassigned for every property, so only the last label is held here and disposed in
        /// Dispose; the others stay on the panel. Null when the catalogue has no properties.
        /// </summary>
        private StaticLabelProcessor _lbl;

        public void Dispose()
        {
            _lbl?.Dispose();
            _lbl = null;

            (_btn_create.UIElement as Button).Click -= property_create_callback;

            foreach (var item in _controls)
            {
                item.Key.Dispose();
            }
            _controls = null;

            _status_bar.Dispose();
            _status_bar = null;
            _panel.Dispose();
            _panel = null;
            _btn_create.Dispose();
            _btn_create = null;
        }

        public WindowItemCreate(Form basic)
        {
            _controls = new Dictionary<IControlPlacement, IPropertyDynamic>();
            // An auto-scrolling panel fills the form, so inputs stay reachable when the properties
            // do not fit.
            _panel = new ControlPlacement(DockStyle.Fill, 0, basic, new Panel());
            (_panel.UIElement as Panel).AutoScroll = true;

            _status_bar = new StatusBarProcessor(DockStyle.Bottom, 20, basic);

            // Vertical cursor: each property takes 20 for its label, plus the input height where
            // it has one, then 40 of spacing. For a string property followed by a picture
            // property, the label is at 20 and the text box at 40. The picture label is then at
            // 80, the picture slots at 100, and the create button at 240.
            int curr_pos = 20;
            foreach (var item in PlantsCatalog.Instance.ProperyFactory.Properties)
            {
                _lbl = new StaticLabelProcessor(10, curr_pos, 20, 100, _panel.UIElement, item.Name);

                curr_pos += 20;

                IControlPlacement child = null;
                switch (item.Type)
                {
                    case DataTypes.Bool:
                        child = new ControlPlacement(10, curr_pos, 20, 200, _panel.UIElement, new CheckBox());
                        break;
                    case DataTypes.String:
                        child = new ControlPlacement(10, curr_pos, 20, 200, _panel.UIElement, new TextBox());
                        break;
                    case DataTypes.Digit:
                        child = new ControlPlacement(10, curr_pos, 20, 200, _panel.UIElement, new TextBox());
                        break;
                    case DataTypes.Picture:
                        child = new PictureBoxListProcessor(10, curr_pos, 100, 100, _panel.UIElement);
                        curr_pos += 100;
                        break;
                    case DataTypes.List:
                        // The list control's size comes from its own Height, not from these zero
                        // arguments.
                        child = new ListItemCreateProcessor(10, curr_pos, 0, 0, _panel.UIElement, (item as IPropertyDynamicList).Selections);
                        curr_pos += (child as IListItemCreateProcessor).Height;
                        break;
                    case DataTypes.Date:
                        child = new ControlPlacement(10, curr_pos, 20, 200, _panel.UIElement, new DateTimePicker());
                        break;
                    default:
                        // An unknown property type stops the form from being built.
                        throw new Exception("Not implemented!");
                }

                _controls.Add(child, item);
                curr_pos += 40;
            }

            _btn_create = new ControlPlacement(10, curr_pos, 25, 100, _panel.UIElement, new Button());
            _btn_create.UIElement.Text = "Create item";

            (_btn_create.UIElement as Button).Click += property_create_callback;
        }

        /// <summary>
        /// Validation and storage share one try block. A failure anywhere, such as bad digit text,
        /// skips AddItem, leaves Changed unset and keeps the form open.
        /// </summary>
        private void property_create_callback(object sender, EventArgs e)
        {
            try
            {
                IPlantDynamic new_item = PlantsCatalog.Instance.PlantsFactory.GetNewPlant(PlantsCatalog.Instance.ProperyFactory.Properties);

                foreach(var item in _controls)
                {
                    switch (item.Value.Type)
                    {
                        case DataTypes.Picture:
                            var img = item.Key as IPictureBoxListProcessor;
                            // Filled slots are resized and saved through SaveImages, and the
                            // returned strings are kept as a new list.
                            new_item.GetValue<List<string>>(item.Value).Value = new List<string>(LibPlantsCatalog.ImageExtends.ImageExtenders.SaveImages(img.Images));
                            break;
                        case DataTypes.Bool:
                            var ch_b = item.Key.UIElement as CheckBox;
                            new_item.GetValue<Boolean>(item.Value).Value = ch_b.Checked;
                            break;
                        case DataTypes.Date:
                            var date = item.Key.UIElement as DateTimePicker;
                            new_item.GetValue<DateTime>(item.Value).Value = date.Value;
                            break;
                        case DataTypes.Digit:
                            var txt_d = item.Key.UIElement as TextBox;
                            int digit = 0;
                            // Text that is not a whole number within Int32 range, including empty
                            // text, raises an error naming the property.
                            if(!Int32.TryParse(txt_d.Text, out digit))
                            {
                                throw new Exception($"Please type in digit value in property named { item.Value.Name}");
                            }
                            new_item.GetValue<Int32>(item.Value).Value = digit;
                            break;
                        case DataTypes.String:
                            var txt_s = item.Key.UIElement as TextBox;
                            new_item.GetValue<string>(item.Value).Value = txt_s.Text;
                            break;
                        case DataTypes.List:
                            var lst_c = item.Key as IListItemCreateProcessor;
                            // The list from Selects is assigned as given, not copied here, unlike
                            // the picture list.
                            new_item.GetValue<List<string>>(item.Value).Value = lst_c.Selects;
                            break;
                        default:
                            throw new Exception("Not implemented!");
                    }
                }

                PlantsCatalog.Instance.DatabaseProcessor.AddItem(new_item);
                // Set before closing. The host form is reached as the parent of the button's
                // panel, which requires the button to sit directly on that panel.
                Changed = true;

                (((sender as Control).Parent as Panel).Parent as Form).Close();
            }
            catch (Exception err)
            {
                _status_bar.ShowMessage(err.Message, MessageTypes.Error);
            }
        }
    }
}
