using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace InspirePhone.ViewCells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProgressCard : ViewCell
	{
		public ProgressCard ()
		{
			InitializeComponent ();
		}

        /// <summary>
        /// Draws a white line across the middle of the canvas, joining the step icons.
        /// </summary>
        void OnPainting(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear();

            var info = e.Info;
            var width = info.Width;
            var lineY = info.Height / 2;

            using var paint = new SKPaint { StrokeWidth = 5, Color = Color.White.ToSKColor() };

            canvas.DrawLine(0, lineY, width, lineY, paint);
        }
    }
}
