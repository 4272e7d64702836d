/*
 * Declares image helpers: putting a byte array into a PictureBox, making an Icon of a given size,
 * and returning resized Images.
 */
namespace SyvaRex.Client.Common.Utils.Images
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public interface IImageManager
	{
		void SetImageValue(PictureBox control, Byte[] value);

		Icon MakeIcon(Image img, Int32 size, Boolean keepAspectRatio);

		Image FixedSize(Image imgPhoto, Int32 width, Int32 height);

		Image ResizeImage(Image imgToResize, Size size);
	}
}
