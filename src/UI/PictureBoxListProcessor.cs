/*
 * Manages a row of picture slots on a parent control that grows as pictures are added. Each
 * PictureBoxProcessor raises add_event when an empty slot gets its first picture, and this class
 * answers by appending a new empty slot to the right. removed_event takes a slot away and slides
 * the slots after it to the left. Images gathers resized copies of the filled slots for saving.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Linq;
using System.Drawing;
using LibPlantsCatalog.ImageExtends;

namespace LibPlantsCatalog.UI
{
    public class PictureBoxListProcessor : IPictureBoxListProcessor
    {
        /// <summary>
        /// Kept in left-to-right order, because PictureAdded places each new slot after the last
        /// entry.
        /// </summary>
        private List<IPictureBoxProcessor> _image_boxes;
        private Control _basic;

        public PictureBoxListProcessor(int Xpos, int Ypos, int height, int width, Control basic)
        {
            _basic = basic;

            _image_boxes = new List<IPictureBoxProcessor>();

            var pictureBox = new PictureBoxProcessor(Xpos, Ypos, height, width, basic);
            pictureBox.add_event += PictureAdded;
            pictureBox.removed_event += PictureRemoved;

            _image_boxes.Add(pictureBox);
        }

        /// <summary>
        /// Each pass fills box i and, through PictureAdded, appends box i+1, so the list never runs
        /// short. With two images, boxes 0 and 1 get the pictures and an empty box 2 is left at the
        /// end.
        /// </summary>
        public void SetStartupImages(List<Image> images)
        {
            for(int i = 0; i < images.Count; i++)
            {
                (_image_boxes[i].UIElement as PictureBox).Image = images[i];
                _image_boxes[i].SetBtnRemoveVisible(true);

                PictureAdded(_image_boxes[i].UIElement, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The new slot copies the last slot's size and sits 10 pixels to its right. A last slot at
        /// Left 10 with Width 100 gives a new slot at Left 120.
        /// </summary>
        private void PictureAdded(object sender, EventArgs e)
        {
            var last = _image_boxes.Last();

            var new_box = new PictureBoxProcessor(last.UIElement.Left + last.UIElement.Width + 10, last.UIElement.Top,
                last.UIElement.Height, last.UIElement.Width, _basic);
            new_box.add_event += PictureAdded;
            new_box.removed_event += PictureRemoved;

            _image_boxes.Add(new_box);
        }

        private void PictureRemoved(object sender, EventArgs e)
        {
            // The sole remaining slot is never taken away, so there is still a place to add a
            // picture.
            if (_image_boxes.Count > 1)
            {
                PictureBoxProcessor picbox = sender as PictureBoxProcessor;
                picbox.add_event -= PictureAdded;
                picbox.removed_event -= PictureRemoved;

                int left = picbox.UIElement.Left;
                _basic.Controls.Remove(picbox.UIElement);
                _image_boxes.Remove(picbox);
                picbox.Dispose();

                // Only slots right of the removed one move, each by its width plus 10, which
                // closes the gap PictureAdded left.
                foreach (var item in _image_boxes)
                {
                    if(item.UIElement.Left > left)
                    {
                        item.StepLeft(10);
                    }
                }
            }
        }

        public Control UIElement
        {
            get
            {
                throw new Exception("Use ImageBoxes properties for this control!");
            }
        }

        public List<IPictureBoxProcessor> ImageBoxes => _image_boxes;

        /// <summary>
        /// Empty slots are skipped. Each picture is passed through ResizeImage with 200 and 200,
        /// and a new list is built on every read.
        /// </summary>
        public List<Image> Images
        {
            get
            {
                List<Image> result = new List<Image>();

                foreach(var item in _image_boxes)
                {
                    if(item.Image != null)
                    {
                        result.Add(ImageExtenders.ResizeImage(200, 200, item.Image));
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Each slot is unhooked and then disposed, which also disposes its picture and remove
        /// button.
        /// </summary>
        public void Dispose()
        {
            _basic = null;

            foreach(var item in _image_boxes)
            {
                (item as PictureBoxProcessor).add_event -= PictureAdded;
                (item as PictureBoxProcessor).removed_event -= PictureRemoved;
                item.Dispose();
            }

            _image_boxes = null;
        }
    }
}
