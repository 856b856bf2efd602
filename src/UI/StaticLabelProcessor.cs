/*
 * Places a label showing fixed text on a parent control, either docked with a given height or at
 * an explicit position and size.
 */
using System.Windows.Forms;

namespace LibPlantsCatalog.UI
{
    public class StaticLabelProcessor : ControlPlacement
    {
        public StaticLabelProcessor(DockStyle dock, int height, Control basic, string text) :
            base(dock, height, basic, new Label())
        {
            (UIElement as Label).Text = text;
        }

        public StaticLabelProcessor(int Xpos, int Ypos, int height, int width, Control basic, string text) :
           base(Xpos, Ypos, height, width, basic, new Label())
        {
            (UIElement as Label).Text = text;
        }

    }
}
