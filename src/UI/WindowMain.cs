/*
 * Builds and runs the catalog's main window on a host Form, with a menu, a filter panel on the
 * left, a data grid, a paging bar and a status bar. Menu, paging and grid handlers act only when
 * the filter's ValidateFilter check passes. They change PlantsCatalog.Instance state, such as
 * PageIndex or the open file, and then call RefreshGrid(bool, bool), which reloads data with the
 * filter's where condition, updates the paging bar and rebuilds the grid. The grid's hidden first
 * column carries each plant's ID, which the Edit and Remove link cells read back. Creating or
 * deleting properties and creating or editing items are not done here; they are raised as events
 * for the host to handle.
 */
using LibPlantsCatalog;
using LibPlantsCatalog.DatabaseLayer;
using LibPlantsCatalog.ImageExtends;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace LibPlantsCatalog.UI
{
    public class WindowMain
    {
        #region FIELDS
        /// <summary>
        /// The Remove and Edit names are used both as column names and as the link text in every
        /// row, and CellContentClick tells the two link columns apart by name.
        /// </summary>
        private const string _rm_col_name = "Remove";
        private const string _edit_col_name = "Edit";
        /// <summary>
        /// Name of the hidden first column that holds each plant's ID; CellContentClick reads it
        /// back as Cells[0].
        /// </summary>
        private const string _id_col_name = "ID";

        /// <summary>
        /// Filter panel logic: its ValidateFilter gates the menu, paging and grid actions, and its
        /// where condition drives each data reload.
        /// </summary>
        private IFilterBase _filterBase;

        /// <summary>
        /// Shared status bar where the handlers report success or an exception message.
        /// </summary>
        private IStatusBarProcessor _status_bar;
        /// <summary>
        /// Placement wrappers for the controls built in the constructor; code reaches each control
        /// through UIElement and casts it to its concrete type.
        /// </summary>
        private IControlPlacement _menu;
        private IControlPlacement _grid_plants;
        private IControlPlacement _filter_panel;
        private IControlPlacement _paging_panel;
        private IControlPlacement _lbl_status;
        private IControlPlacement _btn_prev;
        private IControlPlacement _btn_nxt;
        private IControlPlacement _btn_beg;
        private IControlPlacement _btn_end;

        /// <summary>
        /// Host form; its title is rewritten to show the current database path.
        /// </summary>
        protected Form _basic;

        /// <summary>
        /// Handler shapes for the events below; wnd_edit carries the ID of the plant to edit.
        /// </summary>
        public delegate void c_window(object sender, EventArgs e);
        public delegate void wnd_edit(object sender, Guid item_id);
        #endregion
        #region EVENTS
        /// <summary>
        /// Raised for actions this window does not perform itself, so the host must subscribe to do
        /// the work; the property and item create events are raised only when the filter validates.
        /// </summary>
        public event c_window prop_create;
        public event c_window prop_delete;
        public event c_window item_create;
        public event wnd_edit item_edit;
        public event c_window about;
        public event c_window file_exit;
       #endregion

        #region STORED EVENTS
        /// <summary>
        /// The menu handlers forward to the public events only when a subscriber exists, so an
        /// unhandled About or Exit does nothing.
        /// </summary>
        private void about_show(object sender, EventArgs e)
        {
            if (this.about != null)
            {
                this.about(sender, e);
            }
        }
        private void _file_exit(object sender, EventArgs e)
        {
            if (this.file_exit != null)
            {
                this.file_exit(sender, e);
            }
        }
        /// <summary>
        /// Saves under a name picked in a dialog, and cancelling leaves everything unchanged. On
        /// success the title is refreshed from DatabasePath; any failure is shown in the status bar
        /// instead of propagating.
        /// </summary>
        private void _file_save_as(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();

                string file = string.Empty;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    file = dlg.FileName;
                    PlantsCatalog.Instance.Save_as(file);
                    _basic.Text = string.Format("{0} - {1}", "Personal Catalog", PlantsCatalog.Instance.DatabasePath);

                    this._status_bar.ShowMessage("Data saved.", MessageTypes.Success);
                }
            }
            catch (Exception ex)
            {
                this._status_bar.ShowMessage(ex.Message, MessageTypes.Error);
            }
        }
        /// <summary>
        /// Opening discards unsaved data, so when ConfirmSave is set the user is asked first, and a
        /// No answer stops here.
        /// </summary>
        private void _file_open(object sender, EventArgs e)
        {
            if (PlantsCatalog.Instance.ConfirmSave)
            {
                if (MessageBox.Show("Do you really want to open another file?", " Your unsaved data would be lost", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }

            try
            {
                OpenFileDialog dlg = new OpenFileDialog();

                string file = string.Empty;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    file = dlg.FileName;
                    PlantsCatalog.Instance.Open(file);

                    // The new database starts on its first page. The filter is rebuilt before the
                    // refresh, so the where condition RefreshGrid reads comes from the rebuilt
                    // filter.
                    PlantsCatalog.Instance.PageIndex = 0;

                    CreateFilter();
                    RefreshGrid(false,false);

                    this._status_bar.ShowMessage("Database opened.", MessageTypes.Success);
                }
            }
            catch (Exception ex)
            {
                this._status_bar.ShowMessage(ex.Message, MessageTypes.Error);
            }
        }
        /// <summary>
        /// Saves to the current path with no dialog; errors are shown, not thrown.
        /// </summary>
        private void _file_save(object sender, EventArgs e)
        {
            try
            {
                PlantsCatalog.Instance.Save();
                
                this._status_bar.ShowMessage("Data saved.", MessageTypes.Success);
            }
            catch (Exception ex)
            {
                this._status_bar.ShowMessage(ex.Message, MessageTypes.Error);
            }
        }
        /// <summary>
        /// The second if is the body of the first, so prop_create is raised only when the filter
        /// validates and a subscriber exists; the two handlers below follow the same pattern.
        /// </summary>
        private void create_property(object sender, EventArgs e)
        {
            if (this._filterBase.ValidateFilter())
            if (this.prop_create != null)
            {
                this.prop_create(sender, e);
            }
        }
        private void delete_property(object sender, EventArgs e)
        {
            if (this._filterBase.ValidateFilter())
            if (this.prop_delete != null)
            {
                this.prop_delete(sender, e);
            }
        }
        private void create_item(object sender, EventArgs e)
        {
            if (this._filterBase.ValidateFilter())
            if (this.item_create != null)
            {
                this.item_create(sender, e);
            }
        }
        #endregion
        #region FILTER
        /// <summary>
        /// Rebuilds the filter controls through the filter object. It is called at startup, after
        /// opening a file, and when RefreshGrid is asked to do so.
        /// </summary>
        private void CreateFilter()
        {
            _filterBase.ConstructFilter();
        }
        #endregion
        #region GRID OUTPUT
        /// <summary>
        /// Rebuilds the grid from scratch from the data already loaded in PlantsCatalog.Instance
        /// and does not reload it. Columns go in a fixed order: the hidden ID column, one column
        /// per property in ProperyFactory.Properties order, then the Edit and Remove links. Each
        /// row's values are added in that same order, so changing one order requires matching the
        /// other.
        /// </summary>
        private void RefreshGrid()
        {
            _basic.Text = string.Format("{0} - {1}", "Personal Catalog", PlantsCatalog.Instance.DatabasePath);

            DataGridView grid = (DataGridView)_grid_plants.UIElement;
            grid.Columns.Clear();
            grid.Rows.Clear();
            // Hidden ID column, always at index 0.
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            {
                col.Name = _id_col_name;
                col.DataPropertyName = _id_col_name;
                col.HeaderText = string.Empty;
                col.Visible = false;
                grid.Columns.Add(col);
            }

            foreach (IPropertyDynamic prop in PlantsCatalog.Instance.ProperyFactory.Properties)
            {

                DataGridViewColumn res = null;
                // Picture cells show an image, Bool cells a check box and the other known types
                // plain text. An unknown type throws, and since this method has no catch, the
                // exception reaches its caller.
                switch (prop.Type)
                {
                    case DataTypes.Picture:
                        {
                            res = new DataGridViewImageColumn();
                            ((DataGridViewImageColumn)res).ImageLayout = DataGridViewImageCellLayout.Stretch;
                        }
                        break;
                    case DataTypes.Digit:
                        {
                            res = new DataGridViewTextBoxColumn();
                        }
                        break;
                    case DataTypes.String:
                        {
                            res = new DataGridViewTextBoxColumn();
                        }
                        break;
                    case DataTypes.List:
                        {
                            res = new DataGridViewTextBoxColumn();
                        }
                        break;
                    case DataTypes.Bool:
                        {
                            res = new DataGridViewCheckBoxColumn();
                        }
                        break;
                    case DataTypes.Date:
                        {
                            res = new DataGridViewTextBoxColumn();                            
                        }
                        break;
                    default:
                        throw new Exception("Not implemented!");
                }
                res.Name = prop.Name;
                res.DataPropertyName = prop.Type.ToString();
                res.HeaderText = prop.Name;
                grid.Columns.Add(res);
            }
            {
                DataGridViewLinkColumn col_remove = new DataGridViewLinkColumn();
                
                col_remove.Name = _rm_col_name;
                col_remove.DataPropertyName = _rm_col_name;
                col_remove.HeaderText = string.Empty;                

                DataGridViewLinkColumn col_edit = new DataGridViewLinkColumn();

                col_edit.Name = _edit_col_name;
                col_edit.DataPropertyName = _edit_col_name;
                col_edit.HeaderText = string.Empty;

                // Edit is added before Remove, matching the order of the two link texts appended
                // to each row.
                grid.Columns.Add(col_edit);
                grid.Columns.Add(col_remove);
                
            }


            // One row per loaded plant: the ID as a string, then one value per property, then the
            // two link texts.
            foreach (IPlantDynamic plant in PlantsCatalog.Instance.PlantsFactory.Plants)
            {
                List<object> items = new List<object>();

                items.Add(plant.ID.ToString());
                foreach (IPropertyDynamic prop in PlantsCatalog.Instance.ProperyFactory.Properties)
                {

                    object res = null;
                    switch (prop.Type)
                    {
                        case DataTypes.Bool:
                            {
                                res = plant.GetValue<bool>(prop).Value; break;
                            }
                        case DataTypes.Date:
                            {
                                res = plant.GetValue<DateTime>(prop).Value;break;
                            }
                        case DataTypes.Digit:
                            {
                                res = plant.GetValue<int>(prop).Value; break;
                            }
                        case DataTypes.List:
                            {
                                // List values are joined with " , " and the trailing separator is
                                // cut off. For ["rose", "red"] the loop builds "rose , red , "
                                // (length 13, more than 3), and trimming 3 characters gives "rose
                                // , red". An empty list stays "".
                                string s = string.Empty;
                                foreach(string row in plant.GetValue<List<string>>(prop).Value)
                                {
                                    s += row;
                                    s += " , ";
                                }
                                if (s.Length > 3)
                                {
                                    s = s.Substring(0, s.Length - 3);
                                }
                                res = s;
                                break;
                            }
                        case DataTypes.Picture:
                            {

                                // Only the first image loaded from the stored paths is used; if
                                // none loads, res stays null and the cell gets null.
                                List<string> paths = plant.GetValue<List<string>>(prop).Value;
                                Image img = paths.GetImagesList().FirstOrDefault();
                                if (img != null)
                                {
                                    res = img;
                                }
                                break;
                            }
                        case DataTypes.String:
                            {
                                res = plant.GetValue<string>(prop).Value; break;
                            }
                        default:
                            throw new Exception("Not implemented!");
                    }

                    items.Add(res);
                }
                // Link texts, whose positions match the Edit and Remove columns added above.
                items.Add(_edit_col_name);
                items.Add(_rm_col_name);
                grid.Rows.Add(items.ToArray());
            }

        }

        #endregion
        #region MENUS
        /// <summary>
        /// The top-level items are added first so the index-based casts below reach File (0),
        /// Properties (1) and Items (2); reordering these adds changes which menu gets which
        /// entries. About has its handler directly and no drop-down.
        /// </summary>
        private void CreateMenu()
        {
            MenuStrip main = (MenuStrip)_menu.UIElement;

            main.Items.Add(new ToolStripMenuItem("File"));
            main.Items.Add(new ToolStripMenuItem("Properties"));
            main.Items.Add(new ToolStripMenuItem("Items"));
            main.Items.Add(new ToolStripMenuItem("About", null, new EventHandler(this.about_show)));

            ((ToolStripMenuItem)main.Items[0]).DropDownItems.Add("Open", null, new EventHandler(this._file_open));
            ((ToolStripMenuItem)main.Items[0]).DropDownItems.Add("Save", null, new EventHandler(this._file_save));
            ((ToolStripMenuItem)main.Items[0]).DropDownItems.Add("Save as..", null, new EventHandler(this._file_save_as));
            ((ToolStripMenuItem)main.Items[0]).DropDownItems.Add("Exit", null, new EventHandler(this._file_exit));

            ((ToolStripMenuItem)main.Items[1]).DropDownItems.Add("Create", null, new EventHandler(this.create_property));
            ((ToolStripMenuItem)main.Items[1]).DropDownItems.Add("Delete", null, new EventHandler(this.delete_property));

            ((ToolStripMenuItem)main.Items[2]).DropDownItems.Add("Create", null, new EventHandler(this.create_item));
        }
        #endregion
        #region PAGING EVENT CALLBACKS
        /// <summary>
        /// The paging handlers set PageIndex and then reload, and they act only when the filter
        /// validates.
        /// </summary>
        private void to_end(object sender, EventArgs e)
        {
            if (_filterBase.ValidateFilter())
            {
                int count = PlantsCatalog.Instance.DatabaseProcessor.GetItemsCount();           
                // The page size is display_per_page, as in RefreshPaging. For example, 11 items
                // give ceil(11/5) = 3 pages. With 0 items maxpage is 0, and PageIndex becomes -1.
                int maxpage = (int)Math.Ceiling(count / (double)DatabaseConsts.display_per_page);

                PlantsCatalog.Instance.PageIndex = maxpage - 1;

                RefreshGrid(false,false);
            }
        }
        private void to_beg(object sender, EventArgs e)
        {
            if (_filterBase.ValidateFilter())
            {
                PlantsCatalog.Instance.PageIndex = 0;
                RefreshGrid(false, false);
            }
        }
        /// <summary>
        /// No lower bound is checked here; RefreshPaging disables this button on the first page.
        /// </summary>
        private void to_prev(object sender, EventArgs e)
        {
            if (_filterBase.ValidateFilter())
            {
                PlantsCatalog.Instance.PageIndex--;
                RefreshGrid(false, false);
            }
        }
        /// <summary>
        /// RefreshPaging disables this button on the last page, which keeps PageIndex below the
        /// page count.
        /// </summary>
        private void to_next(object sender, EventArgs e)
        {
            if (_filterBase.ValidateFilter())
            {
                PlantsCatalog.Instance.PageIndex++;
                RefreshGrid(false, false);
            }
        }
        #endregion
        #region GRID ACTIONS
        /// <summary>
        /// Handles clicks on link cells. Clicks on headers or the row-header column are ignored, as
        /// are clicks in non-link columns, while a link column with an unknown name throws. Each
        /// exception, including an unparsable ID, ends up in the status bar.
        /// </summary>
        private void CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (_filterBase.ValidateFilter())
            {
                try
                {
                    if (e.RowIndex < 0 || e.ColumnIndex < 0) { return; }

                    DataGridView grid = (DataGridView)_grid_plants.UIElement;

                    DataGridViewRow row = grid.Rows[e.RowIndex];

                    if (grid.Columns[e.ColumnIndex] is DataGridViewLinkColumn)
                    {
                        if (grid.Columns[e.ColumnIndex].Name == _rm_col_name)
                        {
                            if (MessageBox.Show("Do you really want to delete this item?", "Confirm Delete", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                            {
                                // The plant ID is read from the hidden column at index 0 and must
                                // parse as a Guid.
                                var res = row.Cells[0].Value.ToString();

                                Guid id;

                                if (!Guid.TryParse(res, out id))
                                {
                                    throw new Exception("No id specified!");
                                }

                                // The plant is looked up among the loaded plants; FirstOrDefault
                                // yields null when the ID is not among them, and that result goes
                                // to DeleteItem as is.
                                IPlantDynamic plant = PlantsCatalog.Instance.PlantsFactory.Plants.Where(pl => pl.ID.Equals(id)).FirstOrDefault();

                                PlantsCatalog.Instance.DatabaseProcessor.DeleteItem(plant);

                                // Removing the only item of a page after the first goes back a page,
                                // since that page is gone.
                                if (PlantsCatalog.Instance.PlantsFactory.Plants.Count == 1 && PlantsCatalog.Instance.PageIndex > 0)
                                {
                                    PlantsCatalog.Instance.PageIndex--;
                                }

                                RefreshGrid(false, false);

                                this._status_bar.ShowMessage("Item removed.", MessageTypes.Success);
                            }
                        }
                        else if (grid.Columns[e.ColumnIndex].Name == _edit_col_name)
                        {
                            // Edit only reports the ID through item_edit, with this window as the
                            // sender.
                            var res = row.Cells[0].Value.ToString();

                            Guid id;

                            if (!Guid.TryParse(res,
                                out id))
                            {
                                throw new Exception("No id specified!");
                            }
                            if (this.item_edit != null)
                            {
                                this.item_edit(this,id);
                            }

                        }
                        else
                        {
                            throw new Exception("Not implemented!");
                        }
                    }
                }
                catch (Exception ex)
                {
                    this._status_bar.ShowMessage(ex.Message, MessageTypes.Error);
                }
            }
        }
        #endregion
        #region CONSTRUCTOR
        /// <summary>
        /// Builds the layout on the host form, wires the handlers and then shows the data already
        /// loaded. The status bar must exist before FilterBase, which receives it, and the paging
        /// label and buttons must exist before RefreshPaging touches them.
        /// </summary>
        public WindowMain(Form basic)
        {
            _basic = basic;

            this._grid_plants = new ControlPlacement(DockStyle.Fill,0,basic, new DataGridView());
            ((DataGridView)_grid_plants.UIElement).BackgroundColor = Color.White;
            ((DataGridView)_grid_plants.UIElement).BorderStyle = BorderStyle.Fixed3D;
            ((DataGridView)_grid_plants.UIElement).ReadOnly = true;
            ((DataGridView)_grid_plants.UIElement).AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            ((DataGridView)_grid_plants.UIElement).AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            ((DataGridView)_grid_plants.UIElement).CellContentClick += new DataGridViewCellEventHandler(this.CellContentClick);   
            ((DataGridView)_grid_plants.UIElement).AllowUserToAddRows = false;


            this._paging_panel = new ControlPlacement(DockStyle.Bottom,30,basic, new Panel());
                ((Panel)_paging_panel.UIElement).BorderStyle = BorderStyle.None;
                ((Panel)_paging_panel.UIElement).BackColor = Color.WhiteSmoke;
                _paging_panel.UIElement.Padding = new Padding(10,5, 10, 5);

                // The buttons are created from the end button back to the begin button, all docked
                // left in the paging panel.
                this._btn_end = new ControlPlacement(DockStyle.Left,30, _paging_panel.UIElement,new Button());
                this._btn_end.UIElement.Text = ">|";
                this._btn_end.UIElement.Click += new EventHandler(this.to_end);
                this._btn_nxt = new ControlPlacement(DockStyle.Left, 30, _paging_panel.UIElement, new Button());
                this._btn_nxt.UIElement.Text = ">";
                this._btn_nxt.UIElement.Click += new EventHandler(this.to_next);
                this._lbl_status = new ControlPlacement(DockStyle.Left, 30, _paging_panel.UIElement, new Label());
                this._lbl_status.UIElement.Text = "- / -";
                ((Label)this._lbl_status.UIElement).Font = new Font(FontFamily.GenericMonospace, 11);
                ((Label)this._lbl_status.UIElement).TextAlign = ContentAlignment.MiddleCenter;
                this._btn_prev = new ControlPlacement(DockStyle.Left,30,_paging_panel.UIElement, new Button());
                this._btn_prev.UIElement.Text = "<";
                this._btn_prev.UIElement.Click += new EventHandler(this.to_prev);
                this._btn_beg = new ControlPlacement(DockStyle.Left, 30, _paging_panel.UIElement, new Button());
                this._btn_beg.UIElement.Text = "|<";
                this._btn_beg.UIElement.Click += new EventHandler(this.to_beg);

                



            this._filter_panel = new ControlPlacement(DockStyle.Left, 0, basic, new Panel());
                ((Panel)_filter_panel.UIElement).BorderStyle = BorderStyle.Fixed3D;
                ((Panel)_filter_panel.UIElement).BackColor = Color.WhiteSmoke;
                ((Panel)_filter_panel.UIElement).AutoScroll = true;
                _status_bar = new StatusBarProcessor(DockStyle.Bottom,20,basic);
                _status_bar.UIElement.BackColor = Color.WhiteSmoke;

            // The filter reports to the shared status bar and can ask for a grid rebuild through
            // its GridRefresh event.
            _filterBase = new FilterBase(_filter_panel.UIElement, this._status_bar);
            _filterBase.GridRefresh += new Refresh(this.RefreshGrid);

           

            this._menu = new ControlPlacement(DockStyle.Top,20, basic, new MenuStrip());
            _menu.UIElement.BackColor = Color.WhiteSmoke;
            
            CreateMenu();

            // Startup draws the grid from the data already loaded, without a DataReload, then sets
            // up paging and builds the filter.
            RefreshGrid();
            RefreshPaging();
            CreateFilter();
        }
        #endregion
        #region HELPERS
        /// <summary>
        /// Main refresh path after each change. index_refresh returns to the first page before
        /// loading. Data is reloaded with the filter's current where condition, which is read
        /// before any filter rebuild, and filter_refresh then rebuilds the filter. Paging and grid
        /// are redrawn last so they show the new data, and any error is shown in the status bar.
        /// </summary>
        public void RefreshGrid(bool filter_refresh, bool index_refresh)
        {
            if (index_refresh)
            {
                PlantsCatalog.Instance.PageIndex = 0;  
            }
            try
            {

                PlantsCatalog.Instance.DataReload(_filterBase.GetWhereCondition());

                if (filter_refresh)
                {
                    CreateFilter();
                }

                RefreshPaging();
                RefreshGrid();
            }
            catch (Exception ex)
            {
                this._status_bar.ShowMessage(ex.Message, MessageTypes.Error);
            }
        }
        /// <summary>
        /// Shows "page/pages" and enables the navigation buttons. With a page size of 5 and 11
        /// items, maxpage is 3; on PageIndex 2 the label reads "3/3", the back buttons are on and
        /// the forward buttons are off. With 0 items every button is off and the label reads "No
        /// Data".
        /// </summary>
        public void RefreshPaging()
        {
            int count = PlantsCatalog.Instance.DatabaseProcessor.GetItemsCount();            
            int maxpage = (int)Math.Ceiling(count / (double)DatabaseConsts.display_per_page);
            ((Label)_lbl_status.UIElement).Text = string.Format("{0}/{1}", (PlantsCatalog.Instance.PageIndex + 1).ToString(), maxpage.ToString());

            _btn_beg.UIElement.Enabled = true;
            _btn_prev.UIElement.Enabled = true;

            if (PlantsCatalog.Instance.PageIndex == 0 || maxpage == 0)
            {
                _btn_prev.UIElement.Enabled = false;
                _btn_beg.UIElement.Enabled = false;
            }
            _btn_nxt.UIElement.Enabled = true;
            _btn_end.UIElement.Enabled = true;
            if (PlantsCatalog.Instance.PageIndex == maxpage - 1 || maxpage == 0)
            {
                _btn_nxt.UIElement.Enabled = false;
                _btn_end.UIElement.Enabled = false;
            }

            if (maxpage == 0)
            {
                ((Label)_lbl_status.UIElement).Text = "No Data";
            }

        }

        /// <summary>
        /// Exposes the catalog's ConfirmSave flag, the same flag _file_open checks before
        /// discarding data.
        /// </summary>
        public bool CanfirmSave
        {
            get
            {
                return PlantsCatalog.Instance.ConfirmSave;
            }
        }
        #endregion
    }
}
