/*
 * Lets the user load an image file into a picture box through an add button, and turns the shown
 * image into bytes for storage. SetValue fills the picture box from an entity property found by
 * reflection, and ExtractData puts the current image bytes into a map. The _IsLoadedFromFile flag,
 * set by the button handler, decides how GetImage encodes the image.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraTreeList;

using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;
using System.IO;
using System.Drawing.Imaging;
using SyvaRex.Client.Common.Utils.Images;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;

using System.Runtime.Remoting;

using DevExpress.XtraBars;
using SyvaRex.Client.Controls.Core.Core.Controls;

namespace SyvaRex.Client.Controls.Core.Core.Controls
{
    public class ImageLoadBox : UserControl   
    {
        internal OpenFileDialog OpenFileDialog1;
        /// <summary>
        /// True only after a file was loaded successfully; GetImage then keeps the file's own
        /// format instead of converting to BMP.
        /// </summary>
        private Boolean _IsLoadedFromFile;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this._AddItemButton = new SyvaRex.Client.Widgets.Core.NcButton();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _PictureBox
            // 
            this._PictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._PictureBox.Location = new System.Drawing.Point(3, 3);
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.Size = new System.Drawing.Size(337, 183);
            this._PictureBox.TabIndex = 0;
            this._PictureBox.TabStop = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // _AddItemButton
            // 
            this._AddItemButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._AddItemButton.Image = global::SyvaRex.Client.Properties.Resources.grey_add_16;
            this._AddItemButton.Location = new System.Drawing.Point(346, 3);
            this._AddItemButton.Name = "_AddItemButton";
            this._AddItemButton.Size = new System.Drawing.Size(21, 21);
            this._AddItemButton.TabIndex = 2;
            this._AddItemButton.UseVisualStyleBackColor = true;
            this._AddItemButton.Click += new System.EventHandler(this._AddItemButton_Click);
            // 
            // ImageLoadBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._AddItemButton);
            this.Controls.Add(this._PictureBox);
            this.Name = "ImageLoadBox";
            this.Size = new System.Drawing.Size(370, 189);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private SyvaRex.Client.Widgets.Core.NcButton _AddItemButton;

        public ImageLoadBox()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
            _IsLoadedFromFile = false;
        }

        private void _AddItemButton_Click(object sender, EventArgs e)
        {
            _IsLoadedFromFile = false;
            // A new dialog is made on each click; the designer's openFileDialog1 is not used here.
            OpenFileDialog1 = new OpenFileDialog();

            // Set filter options and filter index.
            OpenFileDialog1.InitialDirectory = "C:\\";
            OpenFileDialog1.Filter = "All Files|*.*|Bitmaps|*.bmp|GIFs|*.gif|JPEGs|*.jpg";
            // FilterIndex is 1-based, so 2 preselects the Bitmaps entry.
            OpenFileDialog1.FilterIndex = 2;
            
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Image.FromFile throws OutOfMemoryException for files that are not valid
                    // images; the handler then returns with the old picture kept and the flag
                    // still false.
                    _PictureBox.Image = Image.FromFile(OpenFileDialog1.FileName);
                }
                catch (OutOfMemoryException)
                {
                    return;
                }
                _PictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                _IsLoadedFromFile = true;
            }
        }

        public Byte[] GetImage()
        {
            // With no image the method returns null, and ExtractData stores that null under the
            // key.
            if (_PictureBox.Image != null) 
            {
               System.IO.MemoryStream ms = new System.IO.MemoryStream();

               if (_IsLoadedFromFile)
               {
                   // A file-loaded image is saved in its original format, e.g. a JPEG stays JPEG.
                   _PictureBox.Image.Save(ms, _PictureBox.Image.RawFormat);
               }
               else
               {
                   // Any other image, such as one set by SetValue, is redrawn onto a new bitmap of
                   // the same size and saved as BMP.
                   Image bitmap = new Bitmap(_PictureBox.Image.Width, _PictureBox.Image.Height);

                   Graphics g = Graphics.FromImage(bitmap);

                   g.DrawImage(_PictureBox.Image, 0, 0);

                   g.Dispose();

                   ImageFormat format = ImageFormat.Bmp;

                   bitmap.Save(ms, format);
                   bitmap.Dispose();


                   Byte[] result1 = ms.GetBuffer();
                   ms.Close();

                   return result1;



               }


               Byte[] result = ms.GetBuffer();
               ms.Close();
               

               return result;
            
            
            }
            return null;
        }

        public PictureBox PictureBox
        {
            get { return _PictureBox; }
        }


	
	    public void SetValue(IGenericBaseEntity entity)
	    {
		    // A name like "_PhotoControl" (13 chars) gives Substring(1, 13 - 7 - 1 = 5) = "Photo";
		    // any other name is used unchanged.
		    String key = Name.StartsWith("_") && Name.EndsWith("Control")? Name.Substring(1, Name.Length - "Control".Length - 1): Name;
		    byte[] value = (byte[])EntityUtils.GetInstance().GetEntityValueByReflection(entity, key);
		
		    ImageManager.GetInstance().SetImageValue(this.PictureBox, (value));
	    }
	
	    public void ExtractData(DictionaryMap<String, Object> map)
	    {
		    // Uses Name as-is, without the trimming SetValue applies, so "_PhotoControl" stays the
		    // key.
		    String key = Name;
		    Object value = GetImage();
		
		    map.Put(key,value);
	    }


    }
}
