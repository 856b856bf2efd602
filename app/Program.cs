/*
 * Starts the catalogue's Windows Forms interface. Main creates the images folder and runs the form
 * from CreateMainForm, which wires each WindowMain event to a modal dialog or a message box. The
 * grid is refreshed only when the dialog's window reports Changed.
 */
using LibPlantsCatalog.UI;
using System;
using System.IO;
using System.Windows.Forms;

namespace LibPlantsCatalog
{
    /// <summary>
    /// Starts Personal Catalog: the main window, and the dialogs that its events ask for.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread, among other things for
        /// the common file dialogs.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // ImageExtenders saves and loads pictures in this folder of the working directory.
            Directory.CreateDirectory("images");
            // This only takes effect when it runs before the first control is created.
            Application.EnableVisualStyles();
            // Blocks until the main form closes.
            Application.Run(CreateMainForm());
        }

        /// <summary>
        /// Builds the main form with WindowMain on it and joins its events.
        /// </summary>
        public static Form CreateMainForm()
        {
            Form basic = new Form() { Width = 1000, Height = 600 };
            WindowMain main = new WindowMain(basic);

            main.prop_create += (sender, e) =>
            {
                using (Form dialog = NewDialog("Create property"))
                {
                    var window = new WindowPropertyCreate(dialog);
                    // ShowDialog blocks until the dialog closes, so Changed is read only after the
                    // user is done, and the using block then disposes the dialog.
                    dialog.ShowDialog(basic);
                    // The property dialogs pass true as the first argument and the item dialogs
                    // pass false; after a property change the grid shows the new columns.
                    if (window.Changed) { main.RefreshGrid(true, false); }
                }
            };
            main.prop_delete += (sender, e) =>
            {
                using (Form dialog = NewDialog("Delete property"))
                {
                    var window = new WindowPropertyDelete(dialog);
                    dialog.ShowDialog(basic);
                    if (window.Changed) { main.RefreshGrid(true, false); }
                }
            };
            main.item_create += (sender, e) =>
            {
                using (Form dialog = NewDialog("Create item"))
                {
                    var window = new WindowItemCreate(dialog);
                    dialog.ShowDialog(basic);
                    if (window.Changed) { main.RefreshGrid(false, false); }
                }
            };
            main.item_edit += (sender, item_id) =>
            {
                using (Form dialog = NewDialog("Edit item"))
                {
                    var window = new WindowItemEdit(dialog, item_id);
                    dialog.ShowDialog(basic);
                    if (window.Changed) { main.RefreshGrid(false, false); }
                }
            };
            main.about += (sender, e) => MessageBox.Show("Personal Catalog: a catalogue of plants.", "About");
            // Close raises FormClosing, so exiting from the menu goes through the same question as
            // the window's close button.
            main.file_exit += (sender, e) => basic.Close();

            // Unsaved changes are lost on closing, so the user may stay.
            basic.FormClosing += (sender, e) =>
            {
                // Closing is cancelled only on No; when CanfirmSave is false no message box is
                // shown.
                if (main.CanfirmSave && MessageBox.Show("Do you really want to exit?", "Your unsaved data would be lost", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            };
            return basic;
        }

        private static Form NewDialog(string text)
        {
            // CenterParent takes effect because each dialog is shown with the main form as owner.
            return new Form() { Text = text, Width = 600, Height = 500, StartPosition = FormStartPosition.CenterParent };
        }
    }
}
