/*
 * Wraps one clickable picture slot plus a hidden Remove button placed 5 pixels below it. Clicking
 * the picture opens a file dialog, loads the chosen file and shows the button. add_event fires
 * only when a previously empty slot gets a picture. Clicking Remove disposes and clears the
 * picture, hides the button and raises removed_event with this object as sender, which the owning
 * list uses to drop the slot.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LibPlantsCatalog.ImageExtends;

namespace LibPlantsCatalog.UI
{
    public class PictureBoxProcessor : ControlPlacement, IPictureBoxProcessor
    {
        /// <summary>
        /// Same width as the picture, and moved together with it by StepLeft.
        /// </summary>
        private IControlPlacement _btn_remove;

        public event EventHandler removed_event;

        public PictureBoxProcessor(int Xpos, int Ypos, int height, int width, Control basic) :
            base(Xpos, Ypos, height, width, basic, new PictureBox())
        {
            (UIElement as PictureBox).BorderStyle = BorderStyle.Fixed3D;
            (UIElement as PictureBox).SizeMode = PictureBoxSizeMode.StretchImage;
            (UIElement as PictureBox).Click += PictureClick;

            _btn_remove = new ControlPlacement(Xpos, Ypos + height + 5, 20, width, basic, new Button());
            _btn_remove.UIElement.Visible = false;
            _btn_remove.UIElement.Text = "Remove";
            _btn_remove.UIElement.Click += RemoveClick;
        }

        /// <summary>
        /// The shown image is disposed along with the button and the picture control. Both events
        /// are set to null so no handler remains attached.
        /// </summary>
        public override void Dispose()
        {
            (UIElement as PictureBox).Click -= PictureClick;
            if ((UIElement as PictureBox).Image != null)
            {
                (UIElement as PictureBox).Image.Dispose();
            }
            _btn_remove.UIElement.Click -= RemoveClick;
            _btn_remove.Dispose();
            _btn_remove = null;
            _control.Dispose();
            _control = null;
            removed_event = null;
            add_event = null;
        }

        /// <summary>
        /// The button is hidden before removed_event is raised, since the owner may dispose this
        /// object inside that handler.
        /// </summary>
        private void RemoveClick(object sender, EventArgs e)
        {
            (UIElement as PictureBox).Image?.Dispose();
            (UIElement as PictureBox).Image = null;
            (sender as Control).Visible = false;
            if(removed_event != null)
            {
                removed_event(this, EventArgs.Empty);
            }
            
        }

        public event EventHandler add_event;

        private void PictureClick(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Image files (*.jpg, *.jpeg, *.png, *.bmp, *.gif )|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Checked before the new picture is set. Replacing an existing picture must
                    // not raise add_event, otherwise the owner would append an extra empty slot
                    // each time.
                    bool is_null = (sender as PictureBox).Image == null;

                    string img = openFileDialog.FileName;
                    Image picture;
                    try
                    {
                        picture = Image.FromFile(img);
                    }
                    catch (Exception)
                    {
                        // A file that is no picture leaves the box as it was.
                        MessageBox.Show($"{img} is not a picture that can be shown.", "Picture");
                        return;
                    }
                    // The replaced picture is disposed, which closes its file.
                    (sender as PictureBox).Image?.Dispose();
                    (sender as PictureBox).Image = picture;
                    _btn_remove.UIElement.Visible = true;

                    if (add_event != null && is_null)
                    { add_event(this, EventArgs.Empty); }
                }
            }
        }

        public Image Image => (UIElement as PictureBox).Image;

        /// <summary>
        /// Moves the picture left by its width plus margin, and the button by its own width plus
        /// margin. With width 100 and margin 10, both move 110 pixels.
        /// </summary>
        public void StepLeft(int margin)
        {
            int width = this.UIElement.Width + margin;
            int width_btn_remove = this._btn_remove.UIElement.Width + margin;

            this.UIElement.Left -= width;
            this._btn_remove.UIElement.Left -= width_btn_remove;
        }

        public void SetBtnRemoveVisible(bool is_visible)
        {
            _btn_remove.UIElement.Visible = is_visible;
        }
    }
}
