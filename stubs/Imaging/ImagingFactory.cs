// Stands in for the device's COM imaging factory (CLSID 327ABDA8-072B-11D3-9D7B-0000F81EF32E),
// which Mono cannot create. Images are loaded and drawn with System.Drawing.
using System;
using System.Drawing;
using System.IO;
using GarnoRen.Utils;

namespace Imaging {
    public class ImagingFactory : IImagingFactory {
        public void CreateImageFromFile(string filename, out IImage image) {
            // Read through System.IO, which takes the program's backslash paths; GDI+ file loads
            // do not.
            image = new ManagedImage(new Bitmap(new MemoryStream(File.ReadAllBytes(filename))));
        }

        private class ManagedImage : IImage {
            private readonly Bitmap bitmap;

            public ManagedImage(Bitmap bitmap) {
                this.bitmap = bitmap;
            }

            public void GetImageInfo(out ImageInfo info) {
                info = new ImageInfo();
                info.Width = (uint)bitmap.Width;
                info.Height = (uint)bitmap.Height;
            }

            // dstRect is a RECT: X, Y, Width and Height hold left, top, right and bottom. The
            // whole image is drawn, so srcRect is not read.
            public void Draw(IntPtr hdc, ref Rectangle dstRect, IntPtr srcRect) {
                using (Graphics g = Graphics.FromHdc(hdc))
                    g.DrawImage(bitmap, Rectangle.FromLTRB(dstRect.X, dstRect.Y, dstRect.Width, dstRect.Height));
            }
        }
    }
}
