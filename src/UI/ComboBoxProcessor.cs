/*
 * Places a drop-down list box through ControlPlacement, either docked or at a given position,
 * optionally filled with a list of strings, and exposes the chosen text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LibPlantsCatalog.UI
{
    /// <summary>
    /// Class provides user howering functions
    /// </summary>
    public class ComboBoxProcessor : ControlPlacement, IComboBoxProcessor
    {
        public ComboBoxProcessor(DockStyle dock,int height,Control basic,List<string>selections):base(dock,height,basic,new ComboBox())
        {
            // A null list throws before any items are added; an empty list is accepted and gives
            // an empty box.
            if (selections == null)
                throw new Exception("Selections could not be null!");
            (UIElement as ComboBox).Items.AddRange(selections.ToArray());
            (UIElement as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public ComboBoxProcessor(int Xpos, int Ypos, int height, int width, Control basic, List<string> selections) : base(Xpos, Ypos, height,width, basic, new ComboBox())
        {
            if (selections == null)
                throw new Exception("Selections could not be null!");
            (UIElement as ComboBox).Items.AddRange(selections.ToArray());
            (UIElement as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Starts with no items.
        /// </summary>
        public ComboBoxProcessor(int Xpos, int Ypos, int height, int width, Control basic) : base(Xpos, Ypos, height, width, basic, new ComboBox())
        {
            (UIElement as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public string Selected
        {
            get
            {
                // In DropDownList style no text can be typed, so this is one of the item strings,
                // or empty while nothing is selected.
                return (UIElement as ComboBox).Text;
            }
        }
    }
}
