/*
 * Uses a docked label as a status bar whose text colour reflects the kind of message shown.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LibPlantsCatalog.UI
{
    public class StatusBarProcessor : ControlPlacement, IStatusBarProcessor
    {
        public StatusBarProcessor(DockStyle dock, int height, Form basic) : 
            base(dock, height, basic, new Label())
        {
        }

        public void ShowMessage(string message, MessageTypes type)
        {
            Label lbl = UIElement as Label;

            Color col = Color.White;
            // Error is red, Warning yellow and Success green; any other type stays white.
            switch (type)
            {
                case MessageTypes.Error: col = Color.Red; break;
                case MessageTypes.Warning: col = Color.Yellow; break;
                case MessageTypes.Success: col = Color.Green; break;
            }
            lbl.ForeColor = col;
            lbl.Text = message;
        }

        /// <summary>
        /// Only the text is cleared, so the last colour remains until the next message.
        /// </summary>
        public void ClearBar()
        {
            Label lbl = UIElement as Label;

            lbl.Text = string.Empty;
        }
    }
}
