/*
 * Builds a small editor for a list of text values on a parent control: a caption, a text box with
 * an add button, and a combo box with a delete button, all placed relative to the given position.
 * Clicking add copies the typed text into both the combo box items and the backing list exposed by
 * Selects. Clicking delete takes the combo box text out of both. Problems are reported on the
 * shared status bar rather than thrown. Clear detaches the handlers and takes the controls off the
 * parent, while Dispose releases them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LibPlantsCatalog.UI
{
    public class ListTypeProcessor : IListTypeProcessor
    {
        private Control _basic;
        /// <summary>
        /// Kept in step with the combo box items. Selects hands out this same list rather than a
        /// copy, so callers see later edits.
        /// </summary>
        private List<string> _selects;
        private IControlPlacement _text_to_add, _btn_add_sel;
        private IComboBoxProcessor _selects_combo;
        private IControlPlacement _btn_del_sel;

        private IControlPlacement _lbl_name;

        private IStatusBarProcessor _status_bar;

        /// <summary>
        /// Rows sit 30 and 70 pixels below Ypos, and buttons sit 170 pixels right of Xpos. With
        /// Xpos 10 and Ypos 0, the text box is at (10,30) and its add button at (180,30).
        /// </summary>
        public ListTypeProcessor(int Xpos, int Ypos, int height, int width, Control basic, IStatusBarProcessor status_bar)
        {
            _status_bar = status_bar;

            _basic = basic;
            _selects = new List<string>();

            _lbl_name = new StaticLabelProcessor(Xpos, Ypos, 20, 100, _basic, "List values : ");

            _text_to_add = new ControlPlacement(Xpos, Ypos + 30, 20, 150, _basic, new TextBox());

            _btn_add_sel = new ControlPlacement(Xpos + 170, Ypos + 30, 20, 80, _basic, new Button());
            _btn_add_sel.UIElement.Text = "Add value";
            _btn_add_sel.UIElement.Click += add_click;

            _selects_combo = new ComboBoxProcessor(Xpos, Ypos + 70, 20, 150, _basic);

            _btn_del_sel = new ControlPlacement(Xpos + 170, Ypos + 70, 20, 80, _basic, new Button());
            _btn_del_sel.UIElement.Text = "Del value";
            _btn_del_sel.UIElement.Click += del_click;
        }

        /// <summary>
        /// Disposes the status bar it was given as well as its own controls, so that status bar is
        /// not usable afterwards.
        /// </summary>
        public void Dispose()
        {
            _basic = null;
            _selects = null;
            _text_to_add.Dispose();
            _text_to_add = null;
            _btn_add_sel.Dispose();
            _btn_add_sel = null;
            _selects_combo.Dispose();
            _selects_combo = null;
            _btn_del_sel.Dispose();
            _btn_del_sel = null;
            _lbl_name.Dispose();
            _lbl_name = null;
            _status_bar.Dispose();
            _status_bar = null;
        }

        public List<string> Selects => _selects;
        public Control UIElement => throw new NotImplementedException("Do not use this property here please");

        /// <summary>
        /// Empty text becomes an exception caught just below, so its message reaches the status bar
        /// and nothing is added. Text that is already present is added again to both the combo box
        /// and the list.
        /// </summary>
        private void add_click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(_text_to_add.UIElement.Text))
                {
                    throw new Exception("Please type in selection value!");
                }


                (_selects_combo.UIElement as ComboBox).Items.Add(_text_to_add.UIElement.Text);
                _selects.Add(_text_to_add.UIElement.Text);
                _status_bar.ShowMessage("Selection added.", MessageTypes.Success);
            }
            catch(Exception err)
            {
                _status_bar.ShowMessage(err.Message, MessageTypes.Error);
            }
        }

        /// <summary>
        /// The value to delete is whatever text the combo box shows. Remove drops only its first
        /// match from the items and from the list, so one of two equal entries survives.
        /// </summary>
        private void del_click(object sender, EventArgs e)
        {
            try
            {
                string selected = _selects_combo.UIElement.Text;

                if (string.IsNullOrEmpty(selected))
                {
                    throw new Exception("Please select value from selections list!");
                }

                (_selects_combo.UIElement as ComboBox).Items.Remove(selected);
                _selects.Remove(selected);
                _status_bar.ShowMessage("Selection removed.", MessageTypes.Success);
            }
            catch (Exception err)
            {
                _status_bar.ShowMessage(err.Message, MessageTypes.Error);
            }
        }

        /// <summary>
        /// Does not dispose the controls, so Dispose is still needed to release them.
        /// </summary>
        public void Clear()
        {
            _btn_add_sel.UIElement.Click -= add_click;
            _btn_del_sel.UIElement.Click -= del_click;

            _basic.Controls.Remove(_lbl_name.UIElement);
            _basic.Controls.Remove(_text_to_add.UIElement);
            _basic.Controls.Remove(_btn_add_sel.UIElement);
            _basic.Controls.Remove(_btn_del_sel.UIElement);
            _basic.Controls.Remove(_selects_combo.UIElement);
        }
    }
}
