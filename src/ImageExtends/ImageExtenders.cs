using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;

namespace LibPlantsCatalog.ImageExtends
{
    public static class ImageExtenders
    {
        #region saving_and_loading

        /// <summary>
        /// Image ids are file names under this folder, relative to the process working directory,
        /// so the folder must exist there before saving or loading.
        /// </summary>
        const string img_folder = "images/";

        /// <summary>
        /// Save all images in file and return saved ids;
        /// </summary>
        /// <param name="images"></param>
        /// <returns></returns>
        public static List<string> SaveImages(this List<Image> images)
        {
            // Returned ids are in the same order as the input images, one per image; an empty list
            // gives an empty result.
            var ids_list = new List<string>();
            Guid id;
            foreach (var img in images)
            {
                id = Guid.NewGuid();
                // The file is written with no extension; the format is whatever Image.Save picks
                // for this image.
                img.Save($"{img_folder}{id.ToString()}");
                ids_list.Add(id.ToString());
            }
            return ids_list;
        }

        /// <summary>
        /// Get images list
        /// </summary>
        /// <param name="ids_list"></param>
        /// <returns></returns>
        public static List<Image> GetImagesList(this List<string> ids_list)
        {
            var images = new List<Image>();
            Image img;
            foreach (var id in ids_list)
            {
                // Image.FromFile keeps the file open until the returned image is disposed.
                img = Image.FromFile($"{img_folder}{id}");
                images.Add(img);
            }
            return images;
        }

        /// <summary>
        /// Get images list from byte array list
        /// </summary>
        /// <param name="bytes_list"></param>
        /// <returns></returns>
        public static List<Image> GetImagesList(List<byte[]> bytes_list)
        {
            var images = new List<Image>();
            foreach (var ar in bytes_list)
            {
                images.Add(byteArrayToImage(ar));
            }
            return images;
        }

        /// <summary>
        /// Get byte array list
        /// </summary>
        /// <param name="imgs_list"></param>
        /// <returns></returns>
        public static List<byte[]> GetBytesList(List<Image> imgs_list)
        {
            var bytes = new List<byte[]>();
            foreach (var img in imgs_list)
            {
                bytes.Add(imageToByteArray(img));
            }
            return bytes;
        }

        /// <summary>
        /// Convert byte array to image
        /// </summary>
        /// <param name="byteArrayIn"></param>
        /// <returns></returns>
        public static Image byteArrayToImage(byte[] byteArrayIn)
        {
            // The stream is left open because Image.FromStream needs it for the lifetime of the
            // returned image.
            MemoryStream ms = new MemoryStream(byteArrayIn);
            return Image.FromStream(ms);
        }

        /// <summary>
        /// Convert image to byte array 
        /// </summary>
        /// <param name="imageIn"></param>
        /// <returns></returns>
        public static byte[] imageToByteArray(Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            // Always stored as PNG, whatever the source format was.
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            return ms.ToArray();
        }
        #endregion

        #region resizing_and_other

        /// <summary>
        /// Crops from the top-left corner.
        /// </summary>
        public static Image CropImage(Image Image, int Height, int Width)
        {
            return CropImage(Image, Height, Width, 0, 0);
        }

        /// <summary>
        /// Width and height are clamped to the source size, so the result is never larger than the
        /// source. The source image is disposed here, so callers must not use it afterwards.
        /// </summary>
        public static Image CropImage(Image Image, int Height, int Width, int StartAtX, int StartAtY)
        {
            MemoryStream ms = null;
            try
            {
                if (Image.Height < Height)
                {
                    Height = Image.Height;
                }
                if (Image.Width < Width)
                {
                    Width = Image.Width;
                }

                // The 24 bpp format drops any alpha channel.
                Bitmap NewImage = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                NewImage.SetResolution(72, 72);
                Graphics NewG = Graphics.FromImage(NewImage);

                NewG.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                NewG.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                NewG.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                NewG.DrawImage(Image, new Rectangle(0, 0, Width, Height), StartAtX, StartAtY, Width, Height, GraphicsUnit.Pixel);

                ms = new MemoryStream();

                // Round-tripping through JPEG gives a stream-backed image whose original bitmap
                // and graphics can be disposed.
                NewImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

                Image.Dispose();
                NewImage.Dispose();
                NewG.Dispose();

                return Image.FromStream(ms);
            }
            catch (Exception ex)
            {
                // Only the message of the inner exception is kept; its type and stack trace are
                // lost.
                throw new Exception("Error cropping image, the error was: " + ex.Message);
            }
        }

        /// <summary>
        /// Scales to a square box on the larger target side, then crops to the target. For example,
        /// 300x100 resizes within 300x300 and then crops to a height of 100.
        /// </summary>
        public static Image HardResizeImage(int Width, int Height, Image Image)
        {
            Image origImage = null;
            // Choosing the larger side means the scaled image covers the target in that direction
            // before cropping.
            if (Width > Height)
            {
                origImage = ResizeImage(Width, Width, Image);
            }
            else
            {
                origImage = ResizeImage(Height, Height, Image);
            }

            // CropImage disposes origImage, which may be the caller's Image when no resize took
            // place.
            return CropImage(origImage, Height, Width);
        }

        /// <summary>
        ///  Resize the image to fit the specified width and height keeping its proportions.
        /// </summary>
        /// <param name="maxWidth">takes int whishalso the area of the current user control</param>
        /// <param name="maxHeight">takes int whishalso the area of the current user control</param>
        /// <param name="Image">he original image as Image</param>
        /// <returns>Returns the resized Image</returns>
        public static Image ResizeImage(int maxWidth, int maxHeight, Image Image)
        {
            int origWidth = Image.Width;
            int origHeight = Image.Height;
            // Images that already fit are returned as the same instance, with no copy made.
            if (origWidth > maxWidth || origHeight > maxHeight)
            {
                // The two flips cancel out; the net transform is identity.
                Image.RotateFlip(RotateFlipType.Rotate180FlipX);
                Image.RotateFlip(RotateFlipType.Rotate180FlipX);

                float ratio = 0;
                // The side that is longer relative to its maximum is clamped, so the other side
                // fits too. For example, 300x200 with max 400x100 gives 150x100.
                if ((float)origWidth / origHeight > (float)maxWidth / maxHeight)
                {
                    ratio = (float)origWidth / origHeight;
                    origWidth = maxWidth;
                    // For example, 800x600 with maxWidth 400 gives a ratio of about 1.333 and a
                    // height of 300.
                    origHeight = Convert.ToInt32(Math.Round(origWidth / ratio));
                }
                else
                {
                    ratio = (float)origHeight / origWidth;
                    origHeight = maxHeight;
                    origWidth = Convert.ToInt32(Math.Round(origHeight / ratio));
                }
                return Image.GetThumbnailImage(origWidth, origHeight, null, System.IntPtr.Zero);
            }
            else
                return Image;
        }
        #endregion
    }
}
