/*
 * Image helpers built on System.Drawing, plus one bridge from WPF imaging. They fit an image
 * inside a box keeping its proportions, fill an exact size by centred cropping, stretch an image,
 * convert a WPF BitmapSource to a Bitmap, and turn a photo according to a property item before
 * fitting it. Each resize draws into a new Bitmap and returns it, while the turning methods rotate
 * the given image in place.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Windows.Media.Imaging;
using System.Windows;


namespace DREVO {

	public class iImage {

		public static  Image ResizeImg (Image image, Int32 nWidth, Int32 nHeight, bool fast) {

			Int32 newWidth, newHeight;
			double nPercentH = (double)nHeight / image.Height;
			double nPercentW = (double)nWidth / image.Width;
			// The smaller scale factor wins, so the result fits inside the box. For 400x300 into
			// 200x200 the factors are 0.667 and 0.5; 0.5 is taken and the result is 200x150, with
			// sizes truncated.
			if (nPercentW >= nPercentH) {
				newHeight = (int)(image.Height * nPercentH);
				newWidth = (int)(image.Width * nPercentH);
			}
			else {
				newHeight = (int)(image.Height * nPercentW);
				newWidth = (int)(image.Width * nPercentW);
			}
			Image newImage = new System.Drawing.Bitmap(newWidth, newHeight);
			using (Graphics graphicsHandle = Graphics.FromImage(newImage))
			{
				if (fast) {
					graphicsHandle.CompositingQuality = CompositingQuality.HighSpeed;
					graphicsHandle.SmoothingMode = SmoothingMode.HighSpeed;
					graphicsHandle.InterpolationMode = InterpolationMode.Low;
				}
				else {
					graphicsHandle.CompositingQuality = CompositingQuality.HighQuality;
					graphicsHandle.SmoothingMode = SmoothingMode.HighQuality;
					graphicsHandle.InterpolationMode = InterpolationMode.HighQualityBicubic;
				}

				graphicsHandle.DrawImage(image, 0, 0, newWidth, newHeight);
				graphicsHandle.Dispose();
			}

			return newImage;
		}

		public static Image ResizeStream(MemoryStream image, Int32 nWidth, Int32 nHeight)
		{
			Image newImage;
			newImage = new System.Drawing.Bitmap(nWidth, nHeight);
			try
			{
				Image srcImage = Image.FromStream(image);
				int width = nWidth;
				int height = nHeight;
				double srcWidth = srcImage.Width;
				double srcHeight = srcImage.Height;

				int dX = 0, dY = 0;

				// The output always has the requested size. The longer source side is scaled past
				// the target and the overflow is split evenly off the canvas: 800x600 into 100x100
				// gives width 133 and dX 16, drawn from x = -16. A square source takes neither
				// branch.
				if (srcWidth > srcHeight) {
					double scaleX = srcWidth / srcHeight;
					width = Convert.ToInt32(nWidth * scaleX);
					dX = (width - nWidth) / 2;
				}

				if (srcHeight > srcWidth) {
					double scaleY = srcHeight / srcWidth;
					height = Convert.ToInt32(nHeight * scaleY);
					dY = (height - nHeight) / 2;
				}

				using (Graphics g = Graphics.FromImage(newImage))
				{
					g.CompositingQuality = CompositingQuality.HighQuality;
					g.SmoothingMode = SmoothingMode.Default;
					g.InterpolationMode = InterpolationMode.HighQualityBicubic;
					g.DrawImage(srcImage, -dX, -dY, width, height);
				}
				srcImage.Dispose();
			}
			catch
			{
				// Any failure, such as a stream that holds no image, returns null instead of
				// throwing.
				newImage = null;
			}
			return newImage;
		}

		public static Image ResizeImage(Image image, int nWidth, int nHeight)
		{

			// Stretches the image to exactly nWidth by nHeight, ignoring its aspect ratio.
			Image newImage = new System.Drawing.Bitmap(nWidth, nHeight);
			using (Graphics graphicsHandle = Graphics.FromImage(newImage))
			{
				graphicsHandle.CompositingQuality = CompositingQuality.HighQuality;
				graphicsHandle.SmoothingMode = SmoothingMode.HighQuality;
				graphicsHandle.InterpolationMode = InterpolationMode.HighQualityBicubic;

				graphicsHandle.DrawImage (image, 0, 0, nWidth, nHeight);
			}

			return newImage;
		}

		public static string GetComment (System.Drawing.Image io) {

			string result = "";

			foreach (PropertyItem pi in io.PropertyItems) {
				if (pi.Id == 0x9286) {
				}
			}

			return result;
		}


		public static Bitmap GetBitmap (BitmapSource source) {
			Bitmap bmp = new Bitmap(
				source.PixelWidth,
				source.PixelHeight,
				System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

			// Pixels are copied as the source stores them into a buffer locked as 32-bit
			// premultiplied ARGB. Int32Rect.Empty asks for the whole source, and the buffer size
			// is Height times Stride.
			BitmapData data = bmp.LockBits(
				new System.Drawing.Rectangle(System.Drawing.Point.Empty, bmp.Size),
				System.Drawing.Imaging.ImageLockMode.WriteOnly,
				System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			source.CopyPixels(Int32Rect.Empty, data.Scan0, data.Height * data.Stride, data.Stride);
			bmp.UnlockBits(data);

			return bmp;

		}

		public static System.Drawing.Image SetOrientation (System.Drawing.Image io) {

			foreach (PropertyItem pi in io.PropertyItems) {
				// Only the first byte of a property with id 274 or 5029 is read. The values 6, 8
				// and 3 turn the image by 90, 270 or 180 degrees, the break stops after one turn,
				// and any other value leaves the image as it is.
				if (pi.Id == 274 || pi.Id == 5029) {
					int res = pi.Value[0];

					if (res == 6)	{
					io.RotateFlip (RotateFlipType.Rotate90FlipNone);
					break;
					
					}

					if (res == 8)	{
						io.RotateFlip (RotateFlipType.Rotate270FlipNone);
						break;
					}

					if (res == 3)	{
						io.RotateFlip (RotateFlipType.Rotate180FlipNone);
						break;
					}
				}
			}

			return io;
		}

		public static System.Drawing.Image SetOrientationAndResize (System.Drawing.Image io, int w, int h) {
			foreach (PropertyItem pi in io.PropertyItems) {
				if (pi.Id == 274 || pi.Id == 5029) {
					int res = pi.Value[0];

					if (res == 6)	{
						io.RotateFlip (RotateFlipType.Rotate90FlipNone);
						break;

					}

					if (res == 8)	{
						io.RotateFlip (RotateFlipType.Rotate270FlipNone);
						break;
					}

					if (res == 3)	{
						io.RotateFlip (RotateFlipType.Rotate180FlipNone);
						break;
					}
				}
			}

			// The fit is computed after the turn, because a 90 or 270 degree turn swaps width and
			// height. A turned 3000x4000 image fitted into 300x300 gets factors 0.075 and 0.1,
			// takes 0.075 and becomes 225x300.
			Int32 newWidth, newHeight;
			double nPercentH = (double)h / io.Height;
			double nPercentW = (double)w / io.Width;
			if (nPercentW >= nPercentH) {
				newHeight = (int)(io.Height * nPercentH);
				newWidth = (int)(io.Width * nPercentH);
			}
			else {
				newHeight = (int)(io.Height * nPercentW);
				newWidth = (int)(io.Width * nPercentW);
			}

			System.Drawing.Image newImage = new System.Drawing.Bitmap(newWidth, newHeight);
			using (Graphics graphicsHandle = Graphics.FromImage(newImage))
			{
				graphicsHandle.CompositingQuality = CompositingQuality.HighQuality;
				graphicsHandle.SmoothingMode = SmoothingMode.HighQuality;
				graphicsHandle.InterpolationMode = InterpolationMode.HighQualityBicubic;

				graphicsHandle.DrawImage(io, 0, 0, newWidth, newHeight);
				graphicsHandle.Dispose();
			}

			return newImage;
		}


	}

}
