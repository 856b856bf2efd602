/*
 * Builds and runs the filter panel. ConstructFilter empties the container, then adds a Clear
 * button docked left, an Apply button docked right and one FilterItem per catalog property except
 * pictures, passing the definition for list properties. Apply validates every item, reports the
 * outcome on the status bar and raises GridRefresh; Clear rebuilds the panel and raises
 * GridRefresh too. GetWhereCondition joins the items' predicates into one condition for reloading
 * the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using LibPlantsCatalog.Filter;

namespace LibPlantsCatalog.UI
{
    /// <summary>
    /// Class for filter
    /// </summary>
    public class FilterBase : IFilterBase
    {
        #region private_fields

        /// <summary>
        /// Base form element like panel.
        /// </summary>
        private Control _base;

        /// <summary>
        /// List of filter items
        /// </summary>
        private List<IFilterItem> _filter_items;

        /// <summary>
        /// Status bar for inform about actions!
        /// </summary>
        private readonly IStatusBarProcessor _status_bar;

        /// <summary>
        /// Both buttons are recreated on each ConstructFilter call and stay null until the first
        /// one.
        /// </summary>
        private IControlPlacement _btn_clear;
        private IControlPlacement _btn_apply;
        #endregion

        /// <summary>
        /// Constructor. Not must be only "Form" control
        /// </summary>
        /// <param name="ui_element"></param>
        public FilterBase(Control ui_element,IStatusBarProcessor status_bar)
        {
            _status_bar = status_bar;
            _base = ui_element;
            _base.BackColor = Color.WhiteSmoke;
            _base.Padding = new Padding(0, 5, 0, 5);
            _filter_items = new List<IFilterItem>();
        }

        #region private_methods

        /// <summary>
        /// Clear all ui elements and items
        /// </summary>
        private void ClearFilterElements()
        {
            // Each item removes its own controls first; the button handlers are unhooked before
            // disposal so an old button can no longer trigger the callbacks.
            foreach(var filter_item in _filter_items)
            {
                filter_item.ClearAllUI();
            }
            if (_btn_apply != null)
            {
                _btn_apply.UIElement.Click -= ApplyFilterCallback;
                _base.Controls.Remove(_btn_apply.UIElement);
                _btn_apply.Dispose();
            }
            if (_btn_clear != null)
            {
                _btn_clear.UIElement.Click -= ClearFilterCallback;
                _base.Controls.Remove(_btn_clear.UIElement);
                _btn_clear.Dispose();
            }
            // Emptied last, so the next ConstructFilter starts with no items.
            _filter_items.Clear();
        }

        /// <summary>
        /// Clear filter button callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearFilterCallback(object sender, EventArgs e)
        {
            // Rebuilding from the current property list resets every item to its initial state and
            // also picks up properties added since the last build.
            ConstructFilter();
            (_base as Panel).BorderStyle = BorderStyle.Fixed3D;
            _status_bar.ClearBar();
            GridRefresh(false, true);
        }

        /// <summary>
        /// Validate all filter items
        /// </summary>
        /// <returns></returns>
        public bool ValidateFilter()
        {
            // Stops at the first item that throws; its message goes to the status bar and false is
            // returned, while a full pass clears the bar and returns true.
            try
            {
                foreach(var f in _filter_items)
                {
                    f.ValidateFilter();
                }
                _status_bar.ClearBar();
                return true;
            }
            catch(Exception ex)
            {
                _status_bar.ShowMessage(ex.Message, MessageTypes.Error);
                return false;
            }
        }

        /// <summary>
        /// Apply filter callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplyFilterCallback(object sender, EventArgs e)
        {
            try
            {
                foreach (var f in _filter_items)
                {
                    f.ValidateFilter();
                }
                // Reached only when every item validated, so an invalid filter shows its error and
                // the grid is not refreshed.
                GridRefresh(false, true);
                _status_bar.ShowMessage("Filter applied", MessageTypes.Success);
            }
            catch (Exception ex)
            {
                _status_bar.ShowMessage(ex.Message, MessageTypes.Error);
            }
        }
        #endregion

        /// <summary>
        /// <see cref="IFilterBase.ConstructFilter"/>
        /// </summary>
        public void ConstructFilter()
        {
            ClearFilterElements();
            _btn_clear = new ControlPlacement(DockStyle.Left, 25, _base, new Button()) ;
            _btn_clear.UIElement.MinimumSize = new Size(95, 25);
            _btn_clear.UIElement.MaximumSize = new Size(120, 25);
            (_btn_clear.UIElement as Button).Click += ClearFilterCallback;

            _btn_apply = new ControlPlacement(DockStyle.Right, 25, _base, new Button()) ;
            _btn_apply.UIElement.MaximumSize = new Size(120, 25);
            _btn_apply.UIElement.MinimumSize = new Size(95, 25);
            (_btn_apply.UIElement as Button).Click += ApplyFilterCallback;

            (_btn_apply.UIElement as Button).Text = "Apply Filter";
            (_btn_clear.UIElement as Button).Text = "Clear Filter";

            // Properties are read from the catalog singleton at build time; Picture properties get
            // no filter item, and list properties pass their definition so the item can offer its
            // selections.
            foreach (var property in PlantsCatalog.Instance.ProperyFactory.Properties)
            {
                if (property.Type == DataTypes.Picture)
                    continue;
                if(property as IPropertyDynamicList!=null)
                {
                    var fitem_list = new FilterItem(DockStyle.Top, 30, _base, property.Type, property.Name,property.ID, property as IPropertyDynamicList);
                    _filter_items.Add(fitem_list);
                    continue;
                }
                var fitem = new FilterItem(DockStyle.Top, 30, _base, property.Type, property.Name,property.ID, null);
                _filter_items.Add(fitem);
            }
        }

        /// <summary>
        /// Raised after applying or clearing so a subscriber can reload the grid.
        /// </summary>
        public event Refresh GridRefresh;

        /// <summary>
        /// Method construct expr for where in main program
        /// </summary>
        /// <returns></returns>
        public Func<PlantDynamic,bool> GetWhereCondition()
        {
            List<Func<PlantDynamic, bool>> expressions = new List<Func<PlantDynamic, bool>>();
            foreach(IFilterItem item in _filter_items)
            {
                // Validation exceptions are not caught here and reach the caller, unlike in the
                // button callbacks.
                item.ValidateFilter();
                expressions.Add(item.GetWhereCondition());
            }

            // Items may return no predicate, and these are dropped. For item predicates p1, null
            // and p3 the result is p1.AndAlso(p3); with no predicates at all, null is returned.
            var expr = expressions.Where(la => la != null).ToList();
            Func<PlantDynamic, bool> where_cond = null;
            if(expr.Count>0)
            {
                where_cond = expr.FirstOrDefault();
                // The first predicate is taken as the seed and removed so it is not joined with
                // itself.
                expr.Remove(expr.FirstOrDefault());
                foreach (var e in expr)
                {
                    where_cond = where_cond.AndAlso(e);
                }
            }
            return where_cond;
        }
    }
}
