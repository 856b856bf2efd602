using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LibPlantsCatalog.Tests
{
    /// <summary>
    /// PlantsCatalog is one instance for the process and works on files of the current folder, so the tests
    /// run one after another in a folder of their own, each on a new, empty catalogue.
    /// </summary>
    public abstract class CatalogTest : IDisposable
    {
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "catalog-tests-" + Guid.NewGuid().ToString("N"));

        private readonly List<IDisposable> _owned = new List<IDisposable>();

        private Exception _failure;

        protected CatalogTest()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "images"));
            // Set before PlantsCatalog is first touched, since it reads and writes its files here.
            Directory.SetCurrentDirectory(Folder);
            OpenNew("start.pdb");
        }

        public void Dispose()
        {
            foreach (var owned in _owned)
            {
                owned.Dispose();
            }
            if (_failure != null)
            {
                throw _failure;
            }
        }

        protected static PlantsCatalog Catalog => PlantsCatalog.Instance;

        /// <summary>
        /// Opens a new, empty catalogue file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static void OpenNew(string file)
        {
            File.WriteAllBytes(file, new byte[0]);
            Catalog.Open(file);
            Catalog.PageIndex = 0;
        }

        protected static IPropertyDynamic AddProperty(string name, DataTypes type, params string[] selections)
        {
            var prop = Catalog.ProperyFactory.CreateProperty(name, type, selections.ToList());
            Catalog.DatabaseProcessor.AddProperty(prop);
            Reload();
            return prop;
        }

        protected static IPlantDynamic AddItem(Action<IPlantDynamic> fill = null)
        {
            var item = Catalog.PlantsFactory.GetNewPlant(Catalog.ProperyFactory.Properties);
            fill?.Invoke(item);
            Catalog.DatabaseProcessor.AddItem(item);
            return item;
        }

        protected static List<IPlantDynamic> Reload()
        {
            Catalog.DataReload(null);
            return Catalog.PlantsFactory.Plants;
        }

        protected static Bitmap Drawn(int width, int height)
        {
            var image = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.Blue);
                graphics.FillRectangle(Brushes.Red, 0, 0, width / 2, height / 2);
            }
            return image;
        }

        /// <summary>
        /// Shows the form, and disposes it after the test.
        /// </summary>
        protected Form Shown(Form form)
        {
            _owned.Add(form);
            form.Show();
            return form;
        }

        /// <summary>
        /// The program's main form, shown over the catalogue as loaded at the program's start.
        /// </summary>
        protected Form Start()
        {
            Reload();
            return Shown(Program.CreateMainForm());
        }

        /// <summary>
        /// Acts on the next form that matches as soon as it shows, as a user would; for modal dialogs.
        /// </summary>
        protected void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            var timer = new Timer() { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (shown != null)
                {
                    timer.Stop();
                    act(shown);
                }
            };
            _owned.Add(timer);
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box; the result tells its caption.
        /// </summary>
        protected Func<string> Answer(DialogResult result)
        {
            string caption = null;
            WhenShown(f => f.GetType().Name == "MessageBoxForm", box =>
            {
                caption = box.Text;
                box.DialogResult = result;
            });
            return () => caption;
        }

        /// <summary>
        /// Works in the dialog with this title when it shows, then closes it if it is still open; what fails
        /// there fails the test when it ends.
        /// </summary>
        protected void InDialog(string text, Action<Form> act)
        {
            WhenShown(f => f.Text == text, dialog =>
            {
                try
                {
                    act(dialog);
                }
                catch (Exception failure)
                {
                    _failure = _failure ?? failure;
                }
                finally
                {
                    if (dialog.Visible)
                    {
                        dialog.Close();
                    }
                }
            });
        }

        protected static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control control in root.Controls)
            {
                if (control is T found)
                {
                    yield return found;
                }
                foreach (var inner in All<T>(control))
                {
                    yield return inner;
                }
            }
        }

        protected static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            return All<T>(root).First(match);
        }

        protected static Button Button(Control root, string text)
        {
            return Find<Button>(root, b => b.Text == text);
        }

        protected static string Status(Form form)
        {
            return form.Controls.OfType<Label>().Single().Text;
        }

        protected static Label Paging(Form form)
        {
            return Button(form, ">").Parent.Controls.OfType<Label>().Single();
        }

        protected static ToolStripItem Menu(Form form, string top, string item = null)
        {
            var menu = (ToolStripMenuItem)form.Controls.OfType<MenuStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == top);
            return item == null ? menu : menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item);
        }

        /// <summary>
        /// A click on a control with no PerformClick of its own, such as a filter's header label.
        /// </summary>
        protected static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        protected static void ClickCell(DataGridView grid, string column, int row)
        {
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns[column].Index, row) });
        }

        protected static List<object> Column(DataGridView grid, string column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value).ToList();
        }
    }
}
