/*
 * Exercises the catalogue's data rules, filter conditions, startup options and image helpers
 * through xUnit facts built on the CatalogTest base. Item and property tests build PlantDynamic
 * and PropertyDynamic objects directly. The dialog and filter tests drive real WinForms controls
 * by setting text, selections or checks and clicking, then read back the status text or the built
 * condition. OpenFilter and Matches work as a pair: the first opens a FilterItem for one property,
 * and the second turns its condition into a test over single values. The startup test reads and
 * writes options.ser in the working directory, so its steps must run in the order written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LibPlantsCatalog.Filter;
using LibPlantsCatalog.ImageExtends;
using LibPlantsCatalog.StartupData;
using LibPlantsCatalog.UI;
using Xunit;

namespace LibPlantsCatalog.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests : CatalogTest
    {
        [Fact]
        public void ItemValues_StartAtTheirTypesStartValue()
        {
            // One property per DataTypes member, keyed by its type, so each assertion below can
            // pick the property whose start value it checks.
            var props = Enum.GetValues(typeof(DataTypes)).Cast<DataTypes>()
                .ToDictionary(type => type, type => (IPropertyDynamic)new PropertyDynamic(type.ToString(), type));

            var item = new PlantsFactoty(new List<IPlantDynamic>()).GetNewPlant(props.Values.ToList());

            Assert.Empty(item.GetValue<List<string>>(props[DataTypes.Picture]).Value);
            Assert.Empty(item.GetValue<List<string>>(props[DataTypes.List]).Value);
            Assert.Equal(0, item.GetValue<int>(props[DataTypes.Digit]).Value);
            Assert.Null(item.GetValue<string>(props[DataTypes.String]).Value);
            Assert.False(item.GetValue<bool>(props[DataTypes.Bool]).Value);
            // The date start value is expected to be the creation moment, so it is bounded by one
            // minute before and the DateTime.Now read after the item was built.
            Assert.InRange(item.GetValue<DateTime>(props[DataTypes.Date]).Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        [Fact]
        public void ItemValues_WrongTypeMissingPropertyAndSecondValueAreRefused()
        {
            var digit = new PropertyDynamic("Height", DataTypes.Digit);
            var item = new PlantDynamic();
            item.CreateValue(digit);

            // xUnit's Assert.Throws wants the exact type, so these lines expect a plain Exception
            // for a type mismatch and for an unknown ID, but an ArgumentException when a value is
            // created twice for the same property.
            Assert.Throws<Exception>(() => item.GetValue<string>(digit));
            Assert.Throws<Exception>(() => item.GetValue<int>(Guid.NewGuid()));
            Assert.Throws<ArgumentException>(() => item.CreateValue(digit));
            item.DeleteValue(digit);
            // After DeleteValue, a lookup by the same ID is expected to fail just like an unknown
            // ID.
            Assert.Throws<Exception>(() => item.GetValue<int>(digit.ID));
        }

        [Fact]
        public void Properties_NeedANameAndListsNeedValues()
        {
            Assert.Equal("Please type in propery name!", Assert.Throws<Exception>(() => new PropertyDynamic("", DataTypes.Digit)).Message);
            // A null list of selections is refused. The next assertion checks the message for an
            // empty one.
            Assert.Throws<Exception>(() => new PropertyDynamicList("Colour", DataTypes.List, null));
            Assert.Equal("Please add some values to your selection list!",
                Assert.Throws<Exception>(() => new PropertyDynamicList("Colour", DataTypes.List, new List<string>())).Message);
        }

        [Fact]
        public void PropertyFactory_GivesEveryItemAValueAndListsKeepTheirOwnValues()
        {
            var items = new List<IPlantDynamic> { new PlantDynamic(), new PlantDynamic() };
            var plants = new PlantsFactoty(items);
            var selections = new List<string> { "red", "green" };

            var colour = new PropertyFactory(plants, new List<IPropertyDynamic>()).CreateProperty("Colour", DataTypes.List, selections);
            // This value is added after CreateProperty, so the assertion below shows that the
            // property holds its own copy of the selections rather than the caller's list.
            selections.Add("blue");

            Assert.Equal(new[] { "red", "green" }, ((IPropertyDynamicList)colour).Selections);
            // Items that already existed when the property was made are each expected to get an
            // empty list value for it.
            Assert.All(items, p => Assert.Empty(p.GetValue<List<string>>(colour).Value));
        }

        [Fact]
        public void PropertyCreate_ReportsMissingTypeEmptyNameEmptyValueAndTooFewValues()
        {
            Form dialog = Shown(new Form());
            var window = new WindowPropertyCreate(dialog);
            TextBox name = All<TextBox>(dialog).First();
            ComboBox type = All<ComboBox>(dialog).First();

            // A name with no type selected trips the type check first.
            name.Text = "Colour";
            Button(dialog, "Create property").PerformClick();
            Assert.Equal("Please select property type!", Status(dialog));

            // With a type chosen and the name cleared, the name check reports.
            name.Text = "";
            type.SelectedItem = "Digit";
            Button(dialog, "Create property").PerformClick();
            Assert.Equal("Please type in propery name!", Status(dialog));

            name.Text = "Colour";
            type.SelectedItem = "List";
            // The value box is still empty here. The next lines take the last TextBox on the
            // dialog as the value entry.
            Button(dialog, "Add value").PerformClick();
            Assert.Equal("Please type in selection value!", Status(dialog));
            All<TextBox>(dialog).Last().Text = "red";
            Button(dialog, "Add value").PerformClick();
            // One selection is not enough for a list property, so creation is refused with this
            // status.
            Button(dialog, "Create property").PerformClick();
            Assert.Equal("Please add at last two values to your selections list!", Status(dialog));

            // The single selection is picked in the last ComboBox and removed, which leaves that
            // box with no items.
            All<ComboBox>(dialog).Last().SelectedItem = "red";
            Button(dialog, "Del value").PerformClick();
            Assert.Equal("Selection removed.", Status(dialog));
            Assert.Empty(All<ComboBox>(dialog).Last().Items);

            // None of the attempts succeeded, so the window reports no change and, after Reload,
            // the catalogue holds no properties.
            Assert.False(window.Changed);
            Reload();
            Assert.Empty(Catalog.ProperyFactory.Properties);
        }

        /// <summary>
        /// An opened filter for one property on a shown form.
        /// </summary>
        private FilterItem OpenFilter(IPropertyDynamic prop)
        {
            Form form = Shown(new Form());
            // The `as` cast passes null for properties that are not lists, so only list filters
            // get selections.
            var filter = new FilterItem(DockStyle.Top, 30, form, prop.Type, prop.Name, prop.ID, prop as IPropertyDynamicList);
            // A filter only yields a condition once the label carrying the property name is
            // clicked. Filters that are never clicked act as closed.
            Click(Find<Label>(filter.UIElement, l => l.Text == prop.Name));
            return filter;
        }

        /// <summary>
        /// Each probe gets a fresh item with only this property's value set, so probes stay
        /// independent and one condition can be run over many values.
        /// </summary>
        private static Func<T, bool> Matches<T>(IPropertyDynamic prop, Func<PlantDynamic, bool> condition)
        {
            return value =>
            {
                var item = new PlantDynamic();
                item.CreateValue(prop);
                item.GetValue<T>(prop).Value = value;
                return condition(item);
            };
        }

        [Fact]
        public void Filter_ConditionsOfEachType()
        {
            var digit = new PropertyDynamic("Height", DataTypes.Digit);
            var text = new PropertyDynamic("Name", DataTypes.String);
            var list = new PropertyDynamicList("Colour", DataTypes.List, new List<string> { "a", "b", "c" });
            var flag = new PropertyDynamic("Edible", DataTypes.Bool);
            var date = new PropertyDynamic("Planted", DataTypes.Date);

            // Never opened, so it builds no condition.
            var closed = new FilterItem(DockStyle.Top, 30, Shown(new Form()), DataTypes.Digit, "Height", digit.ID);
            Assert.Null(closed.GetWhereCondition());

            FilterItem filter = OpenFilter(digit);
            Find<TextBox>(filter.UIElement, t => t.Name == "FROMTB").Text = "2";
            Find<TextBox>(filter.UIElement, t => t.Name == "TOTB").Text = "4";
            var height = Matches<int>(digit, filter.GetWhereCondition());
            // 2 and 4 match while 1 and 5 do not, so both range ends count as inside.
            Assert.Equal(new[] { false, true, true, false }, new[] { 1, 2, 4, 5 }.Select(height));

            filter = OpenFilter(text);
            Find<TextBox>(filter.UIElement, t => t.Name == "CONT").Text = "os";
            var name = Matches<string>(text, filter.GetWhereCondition());
            // "Rose" contains "os" and "Fern" does not.
            Assert.Equal(new[] { true, false }, new[] { "Rose", "Fern" }.Select(name));

            filter = OpenFilter(list);
            // An opened list filter with nothing checked still gives no condition.
            Assert.Null(filter.GetWhereCondition());
            Find<CheckBox>(filter.UIElement, c => c.Text == "a").Checked = true;
            Find<CheckBox>(filter.UIElement, c => c.Text == "c").Checked = true;
            var colour = Matches<List<string>>(list, filter.GetWhereCondition());
            // With a and c checked, { c, b, a } matches because it holds both, whatever the order
            // and even with extra values. { a, b } fails because c is missing.
            Assert.True(colour(new List<string> { "c", "b", "a" }));
            Assert.False(colour(new List<string> { "a", "b" }));

            filter = OpenFilter(flag);
            Find<CheckBox>(filter.UIElement, c => c.Name == "BOOLCH").Checked = true;
            var edible = Matches<bool>(flag, filter.GetWhereCondition());
            // A ticked BOOLCH box matches only items whose flag is true.
            Assert.True(edible(true));
            Assert.False(edible(false));

            filter = OpenFilter(date);
            Find<DateTimePicker>(filter.UIElement, d => d.Name == "FROMTB").Value = new DateTime(2020, 1, 1);
            Find<DateTimePicker>(filter.UIElement, d => d.Name == "TOTB").Value = new DateTime(2020, 12, 31);
            var planted = Matches<DateTime>(date, filter.GetWhereCondition());
            // The last day before the range and the first day after it both fail, while a mid-year
            // date passes.
            Assert.Equal(new[] { false, true, false }, new[] { new DateTime(2019, 12, 31), new DateTime(2020, 6, 1), new DateTime(2021, 1, 1) }.Select(planted));
        }

        [Fact]
        public void Filter_ChecksNameThePropertyAndClosedFiltersPass()
        {
            var digit = new PropertyDynamic("Height", DataTypes.Digit);
            var text = new PropertyDynamic("Name", DataTypes.String);
            var date = new PropertyDynamic("Planted", DataTypes.Date);

            var closed = new FilterItem(DockStyle.Top, 30, Shown(new Form()), DataTypes.String, "Name", text.ID);
            // A closed filter passes validation even though nothing is filled in.
            closed.ValidateFilter();

            FilterItem filter = OpenFilter(text);
            Assert.Equal("Please fill in filter text of property Name", Assert.Throws<Exception>(() => filter.ValidateFilter()).Message);

            filter = OpenFilter(digit);
            Find<TextBox>(filter.UIElement, t => t.Name == "FROMTB").Text = "1";
            Find<TextBox>(filter.UIElement, t => t.Name == "TOTB").Text = "x";
            // One non-digit bound is enough to fail. Once both bounds are digits, validation
            // passes even when they are equal.
            Assert.Equal("Please fill in filter text only digits of property Height", Assert.Throws<Exception>(() => filter.ValidateFilter()).Message);
            Find<TextBox>(filter.UIElement, t => t.Name == "TOTB").Text = "1";
            filter.ValidateFilter();

            filter = OpenFilter(date);
            Find<DateTimePicker>(filter.UIElement, d => d.Name == "FROMTB").Value = new DateTime(2021, 1, 1);
            Find<DateTimePicker>(filter.UIElement, d => d.Name == "TOTB").Value = new DateTime(2020, 1, 1);
            // For dates, a From later than To is refused with the property name in the message.
            Assert.Equal("From is bigger than to of property Planted", Assert.Throws<Exception>(() => filter.ValidateFilter()).Message);
        }

        [Fact]
        public void Startup_RemembersTheCatalogueAndFallsBackToTheDefault()
        {
            // File.Delete does not throw on a missing file, so this gives a known start: with no
            // options file, the default catalogue path is expected.
            File.Delete("options.ser");
            Assert.Equal("database_catalog.pdb", new SerializeProcessor().Data.Database_path);

            var remembered = new SerializeProcessor() { Data = new StartupData.StartupData("start.pdb") };
            // Serialize writes options.ser, which a new SerializeProcessor is expected to read
            // back.
            remembered.Serialize();
            Assert.Equal("start.pdb", new SerializeProcessor().Data.Database_path);

            // Options text that does not deserialize is expected to fall back to the default path
            // and to leave the default catalogue file on disk.
            File.WriteAllText("options.ser", "missing.pdb");
            Assert.Equal("database_catalog.pdb", new SerializeProcessor().Data.Database_path);
            Assert.True(File.Exists("database_catalog.pdb"));
        }

        [Fact]
        public void Catalogue_ReopensWithEveryValue()
        {
            var photo = AddProperty("Photo", DataTypes.Picture);
            var colour = AddProperty("Colour", DataTypes.List, "red", "green");
            var planted = AddProperty("Planted", DataTypes.Date);
            var edible = AddProperty("Edible", DataTypes.Bool);
            AddItem(p =>
            {
                p.GetValue<List<string>>(photo).Value = new List<string> { "one", "two" };
                p.GetValue<List<string>>(colour).Value = new List<string> { "green" };
                p.GetValue<DateTime>(planted).Value = new DateTime(2020, 5, 1, 8, 30, 0);
                p.GetValue<bool>(edible).Value = true;
            });
            // Saving before switching catalogues is what lets the reopen below find the values.
            Catalog.Save();

            // Opening another catalogue and then going back to start.pdb forces everything to be
            // read from the file rather than kept in memory.
            OpenNew("other.pdb");
            Catalog.Open("start.pdb");

            var item = Reload().Single();
            // Properties are expected to come back in creation order, so Properties[1] is the list
            // property.
            Assert.Equal(new[] { "Photo", "Colour", "Planted", "Edible" }, Catalog.ProperyFactory.Properties.Select(p => p.Name));
            Assert.Equal(new[] { "red", "green" }, ((IPropertyDynamicList)Catalog.ProperyFactory.Properties[1]).Selections);
            Assert.Equal(new[] { "one", "two" }, item.GetValue<List<string>>(photo.ID).Value);
            Assert.Equal(new[] { "green" }, item.GetValue<List<string>>(colour.ID).Value);
            // The time of day is expected to survive the round trip, not just the date.
            Assert.Equal(new DateTime(2020, 5, 1, 8, 30, 0), item.GetValue<DateTime>(planted.ID).Value);
            Assert.True(item.GetValue<bool>(edible.ID).Value);
        }

        [Fact]
        public void ImageHelpers_ResizeKeepsProportionsCropClampsAndHardResizeCropsToTheTarget()
        {
            Image fits = Drawn(100, 50);
            // An image that already fits inside the box comes back as the same instance, not a
            // copy.
            Assert.Same(fits, ImageExtenders.ResizeImage(200, 200, fits));
            // Scaling keeps the aspect ratio with the smaller factor. For 800x600 into 400x400
            // that is min(0.5, 0.67) = 0.5, giving 400x300. For 100x400 into 200x200 it is 0.5,
            // giving 50x200. For 300x200 into 400x100 it is min(1.33, 0.5) = 0.5, giving 150x100.
            Assert.Equal(new Size(400, 300), ImageExtenders.ResizeImage(400, 400, Drawn(800, 600)).Size);
            Assert.Equal(new Size(50, 200), ImageExtenders.ResizeImage(200, 200, Drawn(100, 400)).Size);
            Assert.Equal(new Size(150, 100), ImageExtenders.ResizeImage(400, 100, Drawn(300, 200)).Size);

            var cropped = (Bitmap)ImageExtenders.CropImage(Drawn(40, 20), 10, 100);
            // From a 40x20 source the expected crop is 40x10, so the request of 100 does not widen
            // the result beyond the source width.
            Assert.Equal(new Size(40, 10), cropped.Size);
            Assert.True(cropped.GetPixel(5, 5).R > 200);

            // Hard resizing is expected to give exactly the target size, whichever side is longer,
            // even though the square source does not share that shape.
            Assert.Equal(new Size(300, 100), ImageExtenders.HardResizeImage(300, 100, Drawn(600, 600)).Size);
            Assert.Equal(new Size(100, 300), ImageExtenders.HardResizeImage(100, 300, Drawn(600, 600)).Size);
        }
    }
}
