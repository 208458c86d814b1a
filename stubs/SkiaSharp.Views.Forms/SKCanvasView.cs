// Stand-in for SkiaSharp.Views.Forms (the served SkiaSharp does the drawing): SKCanvasView raises PaintSurface with a
// real raster surface when the renderer stand-in draws it at a size, and gives back the picture; ToSKColor turns a
// Xamarin.Forms color into SkiaSharp's.
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        // The renderer's side: the view is drawn on a surface of that many pixels, as when the device shows it.
        public SKImage SendPaintSurface(int width, int height)
        {
            var info = new SKImageInfo(width, height);
            using (SKSurface surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                return surface.Snapshot();
            }
        }
    }

    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
        {
            return new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
        }
    }
}
