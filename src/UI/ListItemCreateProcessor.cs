/*
 * Builds a vertical column of checkboxes, one per selection string, inside a given control and
 * tracks which texts are checked. Each checkbox's CheckedChanged handler adds or removes its text
 * in the selected list. SetStartupSelects checks boxes in code, which fills that list the same way
 * user clicks do. Dispose releases the checkboxes and leaves the object unusable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LibPlantsCatalog.UI
{
    /// <summary>
    /// Processor for creating checkbox list
    /// </summary>
    public class ListItemCreateProcessor : IListItemCreateProcessor, IControlPlacement
    {
        #region private_fields

        /// <summary>
        /// Collection of chosen checkboxes
        /// </summary>
        private List<string> _selects;

        /// <summary>
        /// Collection of controls :)
        /// </summary>
        private List<IControlPlacement> _checkboxes;

        /// <summary>
        /// overall height of control
        /// </summary>
        private int _height;
        #endregion

        #region constructors

        /// <summary>
        ///  Constructor method
        /// </summary>
        /// <param name="Xpos"></param>
        /// <param name="Ypos"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <param name="basic"></param>
        /// <param name="selections"></param>
        public ListItemCreateProcessor(int Xpos, int Ypos, int height, int width, Control basic, List<string> selections)
        {
            _selects = new List<string>();
            _checkboxes = new List<IControlPlacement>();

            if (selections == null)
                throw new Exception("Selections are empty!");
            // Remembers the starting Y so the span can be computed after the loop.
            _height = Ypos;
            foreach (var m in selections)
            {
                ControlPlacement cpm = new ControlPlacement(Xpos, Ypos, 20, 100, basic, new CheckBox());
                (cpm.UIElement as CheckBox).Text = m;
                (cpm.UIElement as CheckBox).CheckedChanged += checked_changed;
                _checkboxes.Add(cpm);
                // Each checkbox is 20 pixels tall, and the next one starts directly below it.
                Ypos += 20;
            }
            // Gives the distance from the first box's top to the last box's top: three selections
            // starting at Y 10 end with Ypos 70, giving 70 − 10 − 20 = 40; no selections give −20.
            _height = Ypos - _height - 20;
        }
        #endregion

        #region callbacks
        void checked_changed(object sender, EventArgs e)
        {
            var c = (sender as CheckBox);
            bool state = c.Checked;
            if (state == true)
            {
                _selects.Add(c.Text);
            }
            else _selects.Remove(c.Text);
        }
        #endregion

        #region public_properties

        /// <summary>
        /// Selected items
        /// </summary>
        public List<string> Selects
        {
            get
            {
                return _selects;
            }
        }

        public Control UIElement
        {
            get
            {
                throw new NotImplementedException("Please dont use this property here!");
            }
        }

        public int Height
        {
            get
            {
                return _height;
            }
        }
        #endregion

        #region public_methods
        public void SetStartupSelects(List<string> selects_st)
        {
            // A copy is consumed as matches are found, so each entry checks at most one box and
            // the caller's list is untouched. Setting Checked fires checked_changed, which records
            // the text in Selects.
            var selects_tmp = new List<string>(selects_st);
            foreach (var m in _checkboxes)
            {
                if (selects_tmp.Remove(m.UIElement.Text))
                    (m.UIElement as CheckBox).Checked = true;
            }
        }
        #endregion

        #region public_events
        /// <summary>
        /// Dispose all controls
        /// </summary>
        public void Dispose()
        {
            // After Dispose, Selects returns null and SetStartupSelects fails on the null checkbox
            // list.
            _selects = null;
            foreach(var m in _checkboxes)
            {
                m.Dispose();
            }
            _checkboxes = null;
        }
        #endregion
    }
}
