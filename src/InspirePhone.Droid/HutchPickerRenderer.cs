/*
 * Draws every Xamarin.Forms Picker on Android with a gray border and a down-arrow image at its
 * right edge. On first attachment the shared outline is set, and then, whenever the control
 * exists, that background is replaced by a LayerDrawable. That LayerDrawable stacks a stroked
 * rectangle under a scaled copy of the "downarrow" drawable resource.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using InspirePhone.Controls;
using InspirePhone.Droid;

[assembly: ExportRenderer(typeof(Picker), typeof(HutchPickerRenderer))]
namespace InspirePhone.Droid
{
    public class HutchPickerRenderer : PickerRenderer
    {
        /// <summary>
        /// Used only to carry the image name. The renderer's own Element is a plain Picker.
        /// </summary>
        CustomPicker element = new CustomPicker();
        public HutchPickerRenderer(Context context) : base(context) { }
        public HutchPickerRenderer() : base(null)
        {
            throw new System.Exception("Calling the constructor for HutchPickerRenderer without a context is not supported");
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement == null)
            {
                // Add border
                Control.Background = HutchOutlineShape.GetOutline();
            }


            // Because the name is set just before the check, the layered background below replaces
            // the outline whenever Control and Element are present.
            element.Image = "downarrow";

            if (Control != null && Element != null && !string.IsNullOrEmpty(element.Image))
            {
                Control.Background = AddPickerStyles(element.Image);
            }

        }

        public LayerDrawable AddPickerStyles(string imagePath)
        {
            // With no shape given, ShapeDrawable fills its bounds as a plain rectangle, so this
            // border has square corners.
            ShapeDrawable border = new ShapeDrawable();
            border.Paint.Color = Android.Graphics.Color.Gray;
            // The arguments are left, top, right and bottom padding, in pixels.
            border.SetPadding(20, 10, 10, 20);
            border.Paint.SetStyle(Paint.Style.Stroke);
            // Layer order sets drawing order: the border is drawn first and the arrow on top.
            LayerDrawable layerDrawable = new LayerDrawable(new Drawable[] { border, GetDrawable(imagePath) });
            layerDrawable.SetLayerInset(0, 0, 0, 0, 0);
            return layerDrawable;
        }

        BitmapDrawable GetDrawable(string imagePath)
        {
            // Resolves the name to a resource id among this app package's drawables.
            int resID = Resources.GetIdentifier(imagePath, "drawable", Context.PackageName);
            Bitmap imageBitmap = ((BitmapDrawable)ContextCompat.GetDrawable(Context, resID)).Bitmap;
            // Scales the image to 50 by 40 px with filtering. The right gravity keeps it at that
            // size against the right edge instead of stretching it across the layer.
            BitmapDrawable buttonDrawable = new BitmapDrawable(Resources, Bitmap.CreateScaledBitmap(imageBitmap, 50, 40, true));
            buttonDrawable.Gravity = GravityFlags.Right;
            return buttonDrawable;
        }
    }
}
