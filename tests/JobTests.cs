/*
 * Drives each job of the program through its real forms. A test fills the catalogue with the
 * CatalogTest helpers, opens the main form with Start, and then clicks menus, buttons and grid
 * cells. Handlers for modal dialogs and message boxes are set up with InDialog, WhenShown or
 * Answer before the click that opens them. They must come first because the click does not return
 * until the dialog closes, and they run from timer ticks inside the dialog's loop. Results are
 * checked in the grid, the status and paging labels, and the catalogue as reloaded from the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LibPlantsCatalog.ImageExtends;
using LibPlantsCatalog.UI;
using Xunit;

namespace LibPlantsCatalog.Tests
{
    /// <summary>
    /// One test for each job of the program, driven as a user drives it.
    /// </summary>
    public class JobTests : CatalogTest
    {
        [Fact]
        public void Start_ShowsMenuGridFilterPagingAndTitle()
        {
            var height = AddProperty("Height", DataTypes.Digit);
            AddItem(p => p.GetValue<int>(height).Value = 12);

            Form form = Start();

            Assert.True(File.Exists("database_catalog.pdb"));
            // The title joins the program name with start.pdb, the file the test base opened.
            Assert.Equal("Personal Catalog - start.pdb", form.Text);
            Assert.Equal(new[] { "File", "Properties", "Items", "About" }, form.Controls.OfType<MenuStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text));
            var grid = All<DataGridView>(form).Single();
            // Columns are ID, one per property by name, then the Edit and Remove links.
            Assert.Equal(new[] { "ID", "Height", "Edit", "Remove" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
            Assert.Equal(new object[] { 12 }, Column(grid, "Height"));
            Assert.NotNull(Find<Label>(form, l => l.Text == "Height"));
            Assert.NotNull(Button(form, "Apply Filter"));
            Assert.Equal("1/1", Paging(form).Text);
            Assert.Equal(string.Empty, Status(form));
        }

        [Fact]
        public void PropertyCreate_ListPropertyReachesGridFilterAndEveryItem()
        {
            // Six items make two pages of five, so page index 1 later holds the sixth item alone
            // and Reload returns just that item.
            for (int i = 0; i < 6; i++)
            {
                AddItem();
            }
            Form form = Start();
            string status = null;
            InDialog("Create property", dialog =>
            {
                // The first text box is the property name and the last is the input for a list
                // value; each Add value click appends the value, keeping order.
                All<TextBox>(dialog).First().Text = "Colour";
                All<ComboBox>(dialog).First().SelectedItem = "List";
                TextBox value = All<TextBox>(dialog).Last();
                value.Text = "red";
                Button(dialog, "Add value").PerformClick();
                value.Text = "green";
                Button(dialog, "Add value").PerformClick();
                Button(dialog, "Create property").PerformClick();
                // Read inside the dialog because creating a property leaves the dialog open;
                // InDialog closes it afterwards.
                status = Status(dialog);
            });

            Menu(form, "Properties", "Create").PerformClick();

            Assert.Equal("Property created.", status);
            var grid = All<DataGridView>(form).Single();
            Assert.Contains("Colour", grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.Contains(All<Label>(form), l => l.Text == "Colour");
            var prop = (IPropertyDynamicList)Catalog.ProperyFactory.Properties.Single();
            Assert.Equal(new[] { "red", "green" }, prop.Selections);
            Catalog.PageIndex = 1;
            // An item stored before the property existed reads it as an empty list.
            Assert.Empty(Reload().Single().GetValue<List<string>>(prop).Value);
        }

        [Fact]
        public void PropertyDelete_RemovesPropertyFromCatalogueAndEveryItem()
        {
            AddProperty("Height", DataTypes.Digit);
            var name = AddProperty("Name", DataTypes.String);
            for (int i = 0; i < 6; i++)
            {
                AddItem();
            }
            Form form = Start();
            var statuses = new List<string>();
            InDialog("Delete property", dialog =>
            {
                // With nothing selected in the combo box, deleting reports that the item was not
                // found, and Height is only removed by the second click.
                Button(dialog, "Delete property").PerformClick();
                statuses.Add(Status(dialog));
                ComboBox names = All<ComboBox>(dialog).Single();
                names.SelectedItem = names.Items.Cast<CbItem>().Single(i => i.Name == "Height");
                Button(dialog, "Delete property").PerformClick();
                statuses.Add(Status(dialog));
            });

            Menu(form, "Properties", "Delete").PerformClick();

            Assert.Equal(new[] { "Selected item not found!", "Property deleted." }, statuses);
            Assert.Equal(new[] { "ID", "Name", "Edit", "Remove" }, All<DataGridView>(form).Single().Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
            Assert.DoesNotContain(All<Label>(form), l => l.Text == "Height");
            Catalog.PageIndex = 1;
            // Values is keyed by property ID, so the remaining item keeps only the Name key.
            Assert.All(Reload(), p => Assert.Equal(new[] { name.ID }, p.Values.Keys));
        }

        [Fact]
        public void ItemCreate_ReadsOneInputPerPropertyAndStoresTheItem()
        {
            // One property of each data type, so the dialog builds one input of each kind.
            var photo = AddProperty("Photo", DataTypes.Picture);
            var height = AddProperty("Height", DataTypes.Digit);
            var name = AddProperty("Name", DataTypes.String);
            var colour = AddProperty("Colour", DataTypes.List, "red", "green");
            var edible = AddProperty("Edible", DataTypes.Bool);
            var planted = AddProperty("Planted", DataTypes.Date);
            Form form = Start();
            var statuses = new List<string>();
            // The picture gallery is checked first on its own form: picking a file that is not an
            // image must end in a message box and leave the box empty.
            var gallery = new PictureBoxListProcessor(0, 0, 100, 100, Shown(new Form()));
            File.WriteAllText("notes.txt", "not a picture");
            // The file dialog's editable combo box takes the file name; both this handler and the
            // message-box answer are set up before the click that opens the dialog.
            WhenShown(f => f.Text == "Open", open =>
            {
                Find<ComboBox>(open, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = Path.GetFullPath("notes.txt");
                Button(open, "Open").PerformClick();
            });
            // The message box that rejects the non-image file is answered OK, and its caption is
            // Picture.
            var told = Answer(DialogResult.OK);
            Click(gallery.ImageBoxes.Single().UIElement);
            Assert.Equal("Picture", told());
            Assert.Null(gallery.ImageBoxes.Single().Image);

            InDialog("Create item", dialog =>
            {
                All<PictureBox>(dialog).First().Image = Drawn(30, 20);
                // Text boxes come in property order, so texts[0] is Height and texts[1] is Name;
                // Photo, Colour, Edible and Planted use other controls.
                TextBox[] texts = All<TextBox>(dialog).ToArray();
                texts[0].Text = "tall";
                texts[1].Text = "Rose";
                Find<CheckBox>(dialog, c => c.Text == "green").Checked = true;
                // The bool property's check box has no text, unlike the check boxes of the list
                // values.
                Find<CheckBox>(dialog, c => c.Text == string.Empty).Checked = true;
                All<DateTimePicker>(dialog).Single().Value = new DateTime(2020, 5, 1);
                // "tall" is not a digit, so the item is refused and the dialog stays open with the
                // message.
                Button(dialog, "Create item").PerformClick();
                statuses.Add(Status(dialog));
                texts[0].Text = "42";
                Button(dialog, "Create item").PerformClick();
                // A valid item closes the dialog, so its status can no longer be read.
                statuses.Add(dialog.Visible ? Status(dialog) : "closed");
            });

            Menu(form, "Items", "Create").PerformClick();

            Assert.Equal(new[] { "Please type in digit value in property named Height", "closed" }, statuses);
            Assert.Equal(new object[] { "Rose" }, Column(All<DataGridView>(form).Single(), "Name"));
            var item = Reload().Single();
            Assert.Equal(42, item.GetValue<int>(height).Value);
            Assert.Equal("Rose", item.GetValue<string>(name).Value);
            Assert.Equal(new[] { "green" }, item.GetValue<List<string>>(colour).Value);
            Assert.True(item.GetValue<bool>(edible).Value);
            Assert.Equal(new DateTime(2020, 5, 1), item.GetValue<DateTime>(planted).Value.Date);
            // A picture value is a list of ids, each naming a file in the images folder.
            string picture = item.GetValue<List<string>>(photo).Value.Single();
            Assert.True(File.Exists(Path.Combine("images", picture)));
        }

        [Fact]
        public void ItemEdit_EditLinkOpensTheItemsValuesAndEditItemWritesThemBack()
        {
            var photo = AddProperty("Photo", DataTypes.Picture);
            var height = AddProperty("Height", DataTypes.Digit);
            AddItem(p =>
            {
                p.GetValue<int>(height).Value = 5;
                // SaveImages writes the bitmap to the images folder and returns its id, which is
                // what the item stores.
                p.GetValue<List<string>>(photo).Value = new List<Image> { Drawn(30, 20) }.SaveImages();
            });
            Form form = Start();
            string shown = null;
            Image picture = null;
            InDialog("Edit item", dialog =>
            {
                // Only Height has a text box; the Photo value is shown as a picture loaded from
                // its id.
                TextBox text = All<TextBox>(dialog).Single();
                shown = text.Text;
                picture = All<PictureBox>(dialog).First().Image;
                text.Text = "7";
                Button(dialog, "Edit item").PerformClick();
            });

            // A click on the Edit cell of row 0 raises item_edit and opens the dialog handled
            // above.
            ClickCell(All<DataGridView>(form).Single(), "Edit", 0);

            Assert.Equal("5", shown);
            Assert.NotNull(picture);
            Assert.Equal(new object[] { 7 }, Column(All<DataGridView>(form).Single(), "Height"));
            string saved = Reload().Single().GetValue<List<string>>(photo).Value.Single();
            // The picture written back by the edit still has its 30 by 20 size.
            Assert.Equal(new Size(30, 20), Image.FromFile(Path.Combine("images", saved)).Size);
        }

        [Fact]
        public void ItemRemove_RemoveLinkDeletesTheItemOnlyAfterYes()
        {
            var height = AddProperty("Height", DataTypes.Digit);
            AddItem(p => p.GetValue<int>(height).Value = 1);
            AddItem(p => p.GetValue<int>(height).Value = 2);
            Form form = Start();
            var grid = All<DataGridView>(form).Single();

            // Answering No to the confirmation leaves both rows.
            var asked = Answer(DialogResult.No);
            ClickCell(grid, "Remove", 0);
            Assert.Equal("Confirm Delete", asked());
            Assert.Equal(2, grid.Rows.Count);

            Answer(DialogResult.Yes);
            ClickCell(grid, "Remove", 0);

            Assert.Equal("Item removed.", Status(form));
            Assert.Equal(new object[] { 2 }, Column(grid, "Height"));
            Assert.Single(Reload());

            // Adds heights 3 to 7, six items in all; AddItem runs the fill at once, so each item
            // gets the current i.
            for (int i = 3; i < 8; i++)
            {
                AddItem(p => p.GetValue<int>(height).Value = i);
            }
            // Clear Filter reloads the grid, so it shows the items added behind the form.
            Button(form, "Clear Filter").PerformClick();
            // The last page, 2/2, holds height 7 alone; removing it leaves one page, so the view
            // falls back to page 1 with heights 2 to 6.
            Button(form, ">|").PerformClick();
            Answer(DialogResult.Yes);
            ClickCell(grid, "Remove", 0);
            Assert.Equal("1/1", Paging(form).Text);
            Assert.Equal(new object[] { 2, 3, 4, 5, 6 }, Column(grid, "Height"));
        }

        [Fact]
        public void Paging_FiveItemsAPageWithDeadEndButtonsDisabled()
        {
            // With no items there is no page, so every navigation button is off.
            Form empty = Start();
            Assert.Equal("No Data", Paging(empty).Text);
            Assert.All(new[] { "|<", "<", ">", ">|" }, text => Assert.False(Button(empty, text).Enabled));

            var height = AddProperty("Height", DataTypes.Digit);
            // Eleven items at five a page give three pages: 0–4, 5–9 and 10.
            for (int i = 0; i < 11; i++)
            {
                AddItem(p => p.GetValue<int>(height).Value = i);
            }
            // A new form is needed because the first one was built over the empty catalogue.
            Form form = Start();
            var grid = All<DataGridView>(form).Single();
            Assert.Equal("1/3", Paging(form).Text);
            Assert.Equal(new object[] { 0, 1, 2, 3, 4 }, Column(grid, "Height"));
            // On the first page the buttons that go back are off.
            Assert.False(Button(form, "|<").Enabled || Button(form, "<").Enabled);

            Button(form, ">").PerformClick();
            Assert.Equal("2/3", Paging(form).Text);
            Assert.Equal(new object[] { 5, 6, 7, 8, 9 }, Column(grid, "Height"));

            Button(form, ">|").PerformClick();
            Assert.Equal("3/3", Paging(form).Text);
            Assert.Equal(new object[] { 10 }, Column(grid, "Height"));
            // On the last page the buttons that go forward are off.
            Assert.False(Button(form, ">").Enabled || Button(form, ">|").Enabled);

            Button(form, "<").PerformClick();
            Assert.Equal("2/3", Paging(form).Text);
            Button(form, "|<").PerformClick();
            Assert.Equal("1/3", Paging(form).Text);
        }

        [Fact]
        public void Filter_ApplyKeepsItemsMatchingEveryOpenFilterAndClearResets()
        {
            var height = AddProperty("Height", DataTypes.Digit);
            var colour = AddProperty("Colour", DataTypes.List, "a", "b");
            AddProperty("Photo", DataTypes.Picture);
            // Even heights get both list values and odd ones only a, so filtering on b keeps the
            // even heights.
            for (int i = 0; i < 7; i++)
            {
                AddItem(p =>
                {
                    p.GetValue<int>(height).Value = i;
                    p.GetValue<List<string>>(colour).Value = i % 2 == 0 ? new List<string> { "a", "b" } : new List<string> { "a" };
                });
            }
            Form form = Start();
            var grid = All<DataGridView>(form).Single();
            // Picture properties get no filter.
            Assert.DoesNotContain(All<Label>(form), l => l.Text == "Photo");

            Label heightHeader = Find<Label>(form, l => l.Text == "Height");
            // A click on the header opens that property's filter, whose inputs are named FROMTB
            // and TOTB.
            Click(heightHeader);
            Find<TextBox>(heightHeader.Parent, t => t.Name == "FROMTB").Text = "5";
            Find<TextBox>(heightHeader.Parent, t => t.Name == "TOTB").Text = "1";
            Button(form, "Apply Filter").PerformClick();
            // A From of 5 above a To of 1 is refused with a message, and the grid keeps its first
            // page of five rows.
            Assert.Equal("From is bigger than to of property Height", Status(form));
            Assert.Equal(5, grid.Rows.Count);

            Find<TextBox>(heightHeader.Parent, t => t.Name == "FROMTB").Text = "1";
            Find<TextBox>(heightHeader.Parent, t => t.Name == "TOTB").Text = "5";
            Label colourHeader = Find<Label>(form, l => l.Text == "Colour");
            Click(colourHeader);
            Find<CheckBox>(colourHeader.Parent, c => c.Text == "b").Checked = true;
            // Every open filter must match: heights 1 to 5 that include b leave 2 and 4, on one
            // page.
            Button(form, "Apply Filter").PerformClick();

            Assert.Equal("Filter applied", Status(form));
            Assert.Equal(new object[] { 2, 4 }, Column(grid, "Height"));
            Assert.Equal("1/1", Paging(form).Text);

            Button(form, "Clear Filter").PerformClick();
            // Clear restores all seven items, showing heights 0–4 on page one of two.
            Assert.Equal(new object[] { 0, 1, 2, 3, 4 }, Column(grid, "Height"));
            Assert.Equal("1/2", Paging(form).Text);
        }

        [Fact]
        public void File_SaveSaveAsAndOpenKeepingTheCurrentOneOnNo()
        {
            var height = AddProperty("Height", DataTypes.Digit);
            AddItem(p => p.GetValue<int>(height).Value = 3);
            Form form = Start();
            // Items added since opening count as unsaved changes.
            Assert.True(Catalog.ConfirmSave);

            Menu(form, "File", "Save").PerformClick();
            Assert.Equal("Data saved.", Status(form));
            // After Save, the working file tmp_database.pdb and the opened start.pdb are equal
            // byte for byte.
            Assert.Equal(File.ReadAllBytes("tmp_database.pdb"), File.ReadAllBytes("start.pdb"));
            Assert.False(Catalog.ConfirmSave);
            var item = Reload().Single();
            item.GetValue<int>(height).Value = 5;
            Catalog.DatabaseProcessor.EditItem(item);
            // Editing a stored item makes the catalogue unsaved again.
            Assert.True(Catalog.ConfirmSave);

            AddItem(p => p.GetValue<int>(height).Value = 4);
            // Save as switches DatabasePath and the stored startup data to the new file, and
            // counts as saved.
            Catalog.Save_as("other.pdb");
            Assert.Equal("other.pdb", Catalog.DatabasePath);
            Assert.Equal("other.pdb", new StartupData.SerializeProcessor().Data.Database_path);
            Assert.False(Catalog.ConfirmSave);

            AddItem();
            // One more unsaved item makes File Open ask first; answering No keeps other.pdb open.
            var asked = Answer(DialogResult.No);
            Menu(form, "File", "Open").PerformClick();
            Assert.Equal(" Your unsaved data would be lost", asked());
            Assert.Equal("other.pdb", Catalog.DatabasePath);

            Catalog.Open("start.pdb");
            // start.pdb holds only what was saved there: 3, not the later edit to 5.
            Assert.Equal(new[] { 3 }, Reload().Select(p => p.GetValue<int>(height).Value));
            Catalog.Open("other.pdb");
            // other.pdb has the edited item and the item added before Save as, but not the one
            // added after.
            Assert.Equal(new[] { 5, 4 }, Reload().Select(p => p.GetValue<int>(height).Value));
            File.Delete("tmp_database.pdb");
            Assert.False(Catalog.ConfirmSave);
        }

        [Fact]
        public void AboutAndExit_ExitAsksOnlyWithUnsavedChanges()
        {
            Form form = Start();
            // About shows a message box captioned About.
            var asked = Answer(DialogResult.OK);
            Menu(form, "About").PerformClick();
            Assert.Equal("About", asked());

            // Right after opening, before any Save, the catalogue counts as unsaved, so Exit asks;
            // No keeps the form.
            asked = Answer(DialogResult.No);
            Menu(form, "File", "Exit").PerformClick();
            Assert.Equal("Your unsaved data would be lost", asked());
            Assert.False(form.IsDisposed);

            Answer(DialogResult.Yes);
            Menu(form, "File", "Exit").PerformClick();
            // Closing a shown, non-modal form disposes it.
            Assert.True(form.IsDisposed);

            form = Start();
            Menu(form, "File", "Save").PerformClick();
            asked = Answer(DialogResult.No);
            Menu(form, "File", "Exit").PerformClick();
            // After Save no message box is shown, so the answer's caption stays null.
            Assert.Null(asked());
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ImageHelpers_SaveAndLoadByIdAndThroughBytes()
        {
            // A 40 by 20 image whose top-left 20 by 10 is red and the rest blue.
            Bitmap image = Drawn(40, 20);

            List<string> ids = new List<Image> { image }.SaveImages();
            Image loaded = ids.GetImagesList().Single();
            Image fromBytes = ImageExtenders.GetImagesList(ImageExtenders.GetBytesList(new List<Image> { image })).Single();

            Assert.True(File.Exists(Path.Combine("images", ids.Single())));
            foreach (Bitmap back in new[] { loaded, fromBytes })
            {
                Assert.Equal(image.Size, back.Size);
                // (2, 2) lies in the red quarter and (30, 15) in the blue, so both ways back must
                // keep the pixels.
                Assert.Equal(Color.Red.ToArgb(), back.GetPixel(2, 2).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), back.GetPixel(30, 15).ToArgb());
            }
        }
    }
}
