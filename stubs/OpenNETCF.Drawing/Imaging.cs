// Stand-in for the OpenNETCF Smart Device Framework / Compact Framework device library, which no
// registry serves: the imaging factory of OpenNETCF.Drawing.Imaging (the device's COM imaging
// API). Only the members nya calls; decoding and scaling are done by System.Drawing.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace OpenNETCF.Drawing.Imaging
{
    public enum InterpolationHint
    {
        InterpolationHintDefault,
        InterpolationHintNearestNeighbor,
        InterpolationHintBilinear,
        InterpolationHintAveraging,
        InterpolationHintBicubic
    }

    public struct ImageInfo
    {
        public uint Width;
        public uint Height;
        public PixelFormat PixelFormat;
    }

    public interface IImage
    {
        uint GetImageInfo(out ImageInfo info);
    }

    public interface IBitmapImage { }

    // A decoded image of the factory: the bitmap behind an IImage or an IBitmapImage.
    class GdiImage : IImage, IBitmapImage
    {
        internal Bitmap bmp;
        internal GdiImage(Bitmap bmp) { this.bmp = bmp; }

        public uint GetImageInfo(out ImageInfo info)
        {
            info.Width = (uint)bmp.Width;
            info.Height = (uint)bmp.Height;
            info.PixelFormat = bmp.PixelFormat;
            return 0;
        }
    }

    // An image stream for the factory (on the device a COM IStream over a file stream).
    public class StreamOnFile
    {
        internal Stream stream;
        public StreamOnFile(Stream stream) { this.stream = stream; }
    }

    public interface ImagingFactory
    {
        uint CreateImageFromStream(StreamOnFile stream, out IImage image);
        uint CreateBitmapFromImage(IImage image, uint width, uint height, PixelFormat pixelFormat, InterpolationHint hints, out IBitmapImage bitmap);
    }

    public class ImagingFactoryClass : ImagingFactory
    {
        // Decodes the whole stream; the bitmap is copied so that it does not depend on the stream.
        public uint CreateImageFromStream(StreamOnFile stream, out IImage image)
        {
            MemoryStream ms = new MemoryStream();
            stream.stream.CopyTo(ms);
            using (Bitmap b = new Bitmap(ms))
            {
                image = new GdiImage(new Bitmap(b));
            }
            return 0;
        }

        // Scales the image to width x height (up or down) with the interpolation asked for.
        public uint CreateBitmapFromImage(IImage image, uint width, uint height, PixelFormat pixelFormat, InterpolationHint hints, out IBitmapImage bitmap)
        {
            Bitmap src = ((GdiImage)image).bmp;
            if ((pixelFormat & PixelFormat.Indexed) != 0 || pixelFormat == PixelFormat.Format16bppGrayScale || pixelFormat == PixelFormat.Undefined)
            {
                pixelFormat = PixelFormat.Format32bppArgb;
            }
            Bitmap dst = new Bitmap((int)width, (int)height, pixelFormat);
            using (Graphics g = Graphics.FromImage(dst))
            {
                switch (hints)
                {
                    case InterpolationHint.InterpolationHintNearestNeighbor: g.InterpolationMode = InterpolationMode.NearestNeighbor; break;
                    case InterpolationHint.InterpolationHintBilinear: g.InterpolationMode = InterpolationMode.Bilinear; break;
                    case InterpolationHint.InterpolationHintBicubic: g.InterpolationMode = InterpolationMode.Bicubic; break;
                    default: g.InterpolationMode = InterpolationMode.HighQualityBilinear; break;
                }
                g.DrawImage(src, new Rectangle(0, 0, (int)width, (int)height), 0, 0, src.Width, src.Height, GraphicsUnit.Pixel);
            }
            bitmap = new GdiImage(dst);
            return 0;
        }
    }

    public static class ImageUtils
    {
        // A Bitmap of the caller's own, a copy of the factory's bitmap.
        public static Bitmap IBitmapImageToBitmap(IBitmapImage bitmapImage)
        {
            if (bitmapImage == null) throw new System.ArgumentNullException("bitmapImage");
            return new Bitmap(((GdiImage)bitmapImage).bmp);
        }
    }
}
