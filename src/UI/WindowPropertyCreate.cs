/*
 * Builds a form for defining a new catalog property, with a name box, a type combo listing every
 * DataTypes name, and a create button. Picking List adds a ListTypeProcessor panel for the allowed
 * values, and picking any other type removes it. Creating a property checks the input, builds the
 * property through ProperyFactory, stores it with DatabaseProcessor.AddProperty and sets Changed.
 * Success and errors are reported in the status bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LibPlantsCatalog.UI
{
    public class WindowPropertyCreate
    {
        #region FIELDS
        private IStatusBarProcessor _status_bar;
        private IControlPlacement _panel;
        private IComboBoxProcessor _select_type;
        private IControlPlacement _select_name;
        private IControlPlacement _btn_create;
        private IControlPlacement _lbl_name;
        private IControlPlacement _lbl_type;

        /// <summary>
        /// Set only while List is selected; property_create_callback reads its Selects.
        /// </summary>
        private IListTypeProcessor _typeProcessor;

        /// <summary>
        /// Set to true after each successful creation and never cleared by this class.
        /// </summary>
        public bool Changed { get; set; }
        #endregion
        #region CONSTRUCTOR
        public WindowPropertyCreate(Form basic)
        {
            _status_bar = new StatusBarProcessor(DockStyle.Bottom, 20, basic);
            _panel = new ControlPlacement(DockStyle.Fill,0,basic,new Panel());
            _lbl_name = new StaticLabelProcessor(10, 10, 20, 100, _panel.UIElement, "Property name : ");
            _select_name = new ControlPlacement(10, 40, 20, 200, _panel.UIElement, new TextBox());
            // The combo entries are the enum names, so the chosen text parses straight back to
            // DataTypes.
            var names = Enum.GetNames(typeof(DataTypes));
            _lbl_type = new StaticLabelProcessor(10, 70, 20, 100, _panel.UIElement, "Property type : ");
            _select_type = new ComboBoxProcessor(10, 100, 20, 200, _panel.UIElement, names.ToList());
            ((ComboBox)_select_type.UIElement).SelectedIndexChanged += new EventHandler(this.selection_changed);
            _btn_create = new ControlPlacement(10, 150, 25, 100, _panel.UIElement, new Button());
            _btn_create.UIElement.Text = "Create property";
            ((Button)this._btn_create.UIElement).Click += new EventHandler(this.property_create_callback);

        }
        #endregion
        #region DYNAMIC TYPE SELECT
        /// <summary>
        /// Any existing list editor is cleared before it is replaced or dropped, so at most one is
        /// on the panel; picking List again also starts a fresh editor with no values.
        /// </summary>
        private void selection_changed(object sender, EventArgs e)
        {
            if(((ComboBox)sender).Text.Equals("List"))
            {
                if(_typeProcessor != null)
                {
                    _typeProcessor.Clear();
                }
                _typeProcessor = new ListTypeProcessor(250,10,0,0,_panel.UIElement,_status_bar);
            }
            else
            {
                if (_typeProcessor != null)
                {
                    _typeProcessor.Clear();
                }
                _typeProcessor = null;
            }
        }
        #endregion
        #region EVENT CALLBACKS
        /// <summary>
        /// The combo text is parsed case-insensitively into DataTypes. The temporary
        /// PropertyDynamic only carries the name and parsed type into the factory call that
        /// replaces it. List properties need at least two values, and other types pass null values.
        /// Changed is set only after AddProperty returns, and each exception becomes a status-bar
        /// error.
        /// </summary>
        private void property_create_callback(object sender, EventArgs e)
        {
            try
            {
                var name = _select_name.UIElement.Text;
                var type = _select_type.Selected;

                if (String.IsNullOrEmpty(type)) { throw new Exception("Please select property type!"); }

                IPropertyDynamic prop = new PropertyDynamic(name, (DataTypes)Enum.Parse(typeof(DataTypes), type,true));

                if(type.Equals("List"))
                {
                    if (_typeProcessor == null)
                    {
                        throw new Exception("Something goes wrong..");
                    }
                    if (_typeProcessor.Selects.Count < 2)
                    {
                        throw new Exception("Please add at last two values to your selections list!");
                    }
                    prop = PlantsCatalog.Instance.ProperyFactory.CreateProperty(prop.Name,prop.Type,_typeProcessor.Selects);
                }
                else
                {
                    prop = PlantsCatalog.Instance.ProperyFactory.CreateProperty(prop.Name, prop.Type, null);
                }

                PlantsCatalog.Instance.DatabaseProcessor.AddProperty(prop);

                this.Changed = true;

                this._status_bar.ShowMessage("Property created.", MessageTypes.Success);
            }
            catch (Exception ex)
            {
                this._status_bar.ShowMessage(ex.Message, MessageTypes.Error);
            }
        }
        #endregion



    }
    
}
