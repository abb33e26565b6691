using System;
using System.Drawing;

namespace GarnoRen.Utils {
    /// <summary>
    /// The part of the device's imaging factory the program uses: it loads an image file.
    /// </summary>
    public interface IImagingFactory {
        void CreateImageFromFile(string filename, out IImage image);
    }

    /// <summary>
    /// A loaded image. Draw paints it into a device context; dstRect is a RECT, so its X, Y,
    /// Width and Height hold left, top, right and bottom. srcRect IntPtr.Zero means the whole
    /// image.
    /// </summary>
    public interface IImage {
        void GetImageInfo(out ImageInfo info);
        void Draw(IntPtr hdc, ref Rectangle dstRect, IntPtr srcRect);
    }

    public struct ImageInfo {
        public uint Width;
        public uint Height;
    }
}
