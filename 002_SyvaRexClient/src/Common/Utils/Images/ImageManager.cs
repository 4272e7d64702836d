/*
 * Image helpers: loading database image bytes into a PictureBox, drawing an image into a square
 * icon, and scaling an image to fit a target size, either padded to that size or cropped to the
 * scaled size. One shared instance is handed out through GetInstance. Tests can swap it through
 * SetTestingInstance, so callers that go through GetInstance pick up whatever instance was set
 * last. The three scaling methods pick one scale factor so the image keeps its proportions.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Utils;
using log4net;
using System.Windows.Forms;

namespace SyvaRex.Client.Common.Utils.Images
{
    public class ImageManager : IImageManager
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(ImageManager));

        private static IImageManager _Instance;

        #region SyvaRex.Client.Common.Utils.Images.IImageManager Members

        public ImageManager()
        {
        }

        /// <summary>
        /// Creates the shared instance on first call only; after SetTestingInstance this returns
        /// the instance that was set instead.
        /// </summary>
        public static IImageManager GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new ImageManager();
            }
            return _Instance;
        }
 
        // We can't use mocking framework on singleton method - therefore the introduction of additional methods
        // we can use without mocking for more configurable tests
        
        public static void SetTestingInstance(IImageManager newInstance)
        {
            _Instance = newInstance;
        }

        /// <summary>
        /// A null value leaves the control's current image untouched, but any failure while
        /// decoding clears it, because tempImage stays null and is still assigned.
        /// </summary>
        public void SetImageValue(PictureBox control, byte[] value)
        {
            var data = value;
            if (data != null)
            {
                Bitmap tempImage = null;
                MemoryStream s = null;
                try
                {
                    s = new MemoryStream();
                    // A missing or non-boolean setting makes the parse throw, which lands in the
                    // catch below, so no image is shown.
                    if (bool.Parse(ConfigurationManager.AppSettings.Get("UseNorthwindImageHandle")))
                    {
                        // The splash screen is stopped first so the question dialog is not left
                        // hidden behind it.
                        NcSplashScreen.Stop();
                        //always ask for images from northwind database
                        DialogResult result = MessageBox.Show(string.Format(""
                                                                            + "The Photo does not contain the true image file. {0}"
                                                                            + "Do you want to use a special Northwind image handler that strips off the header to get the bits of the image?{1}"
                                                                            + "Note{2}"
                                                                            + "If the photo is going to be saved, it will be converted into true image file!", Environment.NewLine,Environment.NewLine,Environment.NewLine),
                                                              "Warning",
                                                              MessageBoxButtons.YesNo, 
                                                              MessageBoxIcon.Question,
                                                              MessageBoxDefaultButton.Button1);

                        if (result == DialogResult.Yes)
                        {
                            const int northwindImageHeaderOffset = 78;
                            // Skips the first 78 bytes, the header the dialog describes; data
                            // shorter than that makes Write throw, and the catch leaves the image
                            // null.
                            s.Write(data, northwindImageHeaderOffset, data.Length - northwindImageHeaderOffset);
                        }
                        else
                        {
                            s.Write(data, 0, data.Length);
                        }
                    }
                    else
                    {
                        s.Write((data), 0, data.Length);
                    }

                    // A Bitmap built from a stream reads from that stream for as long as it lives,
                    // so the stream must not be closed once this succeeds.
                    tempImage = new Bitmap(s);
                }
                catch (Exception e)
                {
                    _Log.Info(
                        string.Format(
                            "{0} Something is wrong with a database image object. You need to provide your own image provider. Check the administrator for details or contact the application vendor!",
                            e.Message));
                }
                finally
                {
                    // The stream is closed only when decoding failed; on success it stays open for
                    // the Bitmap now held by the control.
                    if (s != null && tempImage == null)
                    {
                        s.Close();
                    }
                }
                control.Image = tempImage;
            }
        }
       
        

        /// <summary>
        /// Draws img onto a size-by-size canvas and turns it into an Icon. When the aspect ratio is
        /// kept, the longer side fills the canvas and the shorter side is centred: 200x100 at size
        /// 32 gives ratio 2, so w=32, h=16, x=0, y=8; 100x200 gives w=16, h=32, x=8, y=0.
        /// </summary>
        public Icon MakeIcon(Image img, int size, bool keepAspectRatio)
        {
            var square = new Bitmap(size, size);
            var graphics = Graphics.FromImage(square);
            int x, y, w, h;

            if (!keepAspectRatio || img.Height == img.Width)
            {
                // This image is already square, or we're supposed to resize it any-old-how.
                x = y = 0;
                w = h = size;
            }
            else
            {
                // This image isn't square and we want to keep its aspect ratio.
                var ratio = (float)img.Width / (float)img.Height;
                if (ratio > 1f)
                {
                    // It's a wide image. Use the width as a basis and adjust the height.
                    w = size;
                    h = (int)(size / ratio);
                    x = 0;
                    y = (size - h) / 2;
                }
                else
                {
                    // It's a tall image. Use the height as a basis and adjust the width.
                    h = size;
                    w = (int)(size * ratio);
                    y = 0;
                    x = (size - w) / 2;
                }
            }

            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.DrawImage(img, x, y, w, h);
            graphics.Flush();

            return Icon.FromHandle(square.GetHicon());
        }
        #endregion

        /// <summary>
        /// Scales the photo by the smaller of the two width and height factors, so it fits, and
        /// centres it on a width-by-height canvas that is cleared to red, so the bands on either
        /// side show red. For 400x200 into 100x100 the factors are 0.25 and 0.5, so 0.25 is used:
        /// the photo becomes 100x50 at destY=25.
        /// </summary>
        public Image FixedSize(Image imgPhoto, int width, int height)
        {
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;
            const int sourceX = 0;
            const int sourceY = 0;
            int destX = 0;
            int destY = 0;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = (width / (float)sourceWidth);
            nPercentH = (height / (float)sourceHeight);
            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
                destX = Convert.ToInt16((width - (sourceWidth * nPercent)) / 2);
            }
            else
            {
                nPercent = nPercentW;
                destY = Convert.ToInt16((height - (sourceHeight * nPercent)) / 2);
            }

            var destWidth = (int)(sourceWidth * nPercent);
            var destHeight = (int)(sourceHeight * nPercent);

            var bmPhoto = new Bitmap(width, height,
                                     PixelFormat.Format24bppRgb);
            // Copies the source DPI so the result keeps the same physical size when printed or
            // laid out by resolution.
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution,
                                  imgPhoto.VerticalResolution);

            Graphics grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.Clear(Color.Red);
            grPhoto.InterpolationMode = InterpolationMode.HighQualityBicubic;

            grPhoto.DrawImage(imgPhoto,
                              new Rectangle(destX, destY, destWidth, destHeight),
                              new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
                              GraphicsUnit.Pixel);

            grPhoto.Dispose();

            return bmPhoto;
        }

        /// <summary>
        /// Uses the same fit-inside scale as FixedSize but makes the bitmap exactly the scaled size
        /// with no padding: 400x200 into 100x100 returns a 100x50 image.
        /// </summary>
        public Image ResizeImage(Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = size.Width / (float)sourceWidth;
            nPercentH = size.Height / (float)sourceHeight;

            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            var destWidth = (int)(sourceWidth * nPercent);
            var destHeight = (int)(sourceHeight * nPercent);

            var b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return b;
        }
    }
}
