/*
 * Gives every Xamarin.Forms DatePicker on Android a gray rounded outline. The assembly attribute
 * registers this renderer for the type, and HutchOutlineShape supplies the outline as the native
 * control's background.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using InspirePhone.Droid;

[assembly: ExportRenderer(typeof(DatePicker), typeof(HutchDatePickerRenderer))]
namespace InspirePhone.Droid
{
    public class HutchDatePickerRenderer : DatePickerRenderer
    {
        public HutchDatePickerRenderer(Context context) : base(context) { }
        public HutchDatePickerRenderer() : base(null)
        {
            // Only the Context overload is usable.
            throw new System.Exception("Calling the constructor for HutchDatePickerRenderer without a context is not supported");
        }
        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
            // OldElement is null only when the renderer first receives an element, so the outline
            // is applied once and not again on later element swaps.
            if (e.OldElement == null)
            {
                // Add border
                Control.Background = HutchOutlineShape.GetOutline();
            }
        }
    }
}
