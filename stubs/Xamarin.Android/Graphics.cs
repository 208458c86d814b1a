// Stand-in for Android.Graphics and its drawables (Mono.Android) as InspirePhone.Droid's renderers use them: colors, paints,
// shapes and the drawables made from them keep the values they are given (nothing is drawn); bitmaps are real, decoded
// and scaled by the served SkiaSharp.
using System.IO;
using Android.Content.Res;
using Android.Graphics.Drawables.Shapes;
using Android.Views;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color Gray => new Color(0x80, 0x80, 0x80, 0xff);
    }

    public class Paint
    {
        Style style = Style.Fill;

        public Color Color { get; set; } = new Color(0, 0, 0, 0xff);

        public sealed class Style
        {
            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();
        }

        public void SetStyle(Style style)
        {
            this.style = style;
        }
    }

    public sealed class RectF
    {
    }

    public sealed class Bitmap
    {
        readonly SKBitmap pixels;

        Bitmap(SKBitmap pixels)
        {
            this.pixels = pixels;
        }

        public int Width => pixels.Width;
        public int Height => pixels.Height;

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var sampling = filter ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default;
            return new Bitmap(src.pixels.Resize(new SKImageInfo(dstWidth, dstHeight), sampling));
        }

        internal static Bitmap Decode(string file)
        {
            return new Bitmap(SKBitmap.Decode(file) ?? throw new FileNotFoundException("No image in " + file, file));
        }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape
    {
    }

    public class RoundRectShape : Shape
    {
        public RoundRectShape(float[] outerRadii, RectF inset, float[] innerRadii)
        {
            OuterRadii = outerRadii;
        }

        public float[] OuterRadii { get; }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable
    {
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable() : this(null)
        {
        }

        public ShapeDrawable(Shape s)
        {
            Shape = s;
        }

        public Shape Shape { get; }
        public Paint Paint { get; } = new Paint();
        public int[] Padding { get; private set; } = new int[4];

        public void SetPadding(int left, int top, int right, int bottom)
        {
            Padding = new[] { left, top, right, bottom };
        }
    }

    public class LayerDrawable : Drawable
    {
        readonly Drawable[] layers;
        readonly int[][] insets;

        public LayerDrawable(Drawable[] layers)
        {
            this.layers = layers;
            insets = new int[layers.Length][];
        }

        public void SetLayerInset(int index, int l, int t, int r, int b)
        {
            insets[index] = new[] { l, t, r, b };
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
        public GravityFlags Gravity { get; set; }
    }
}
