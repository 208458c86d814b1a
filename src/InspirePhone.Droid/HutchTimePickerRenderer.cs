/*
 * Registers this renderer for every Xamarin.Forms TimePicker on Android, putting the shared gray
 * rounded outline from HutchOutlineShape behind the native control the first time an element is
 * attached.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using InspirePhone.Droid;

[assembly: ExportRenderer(typeof(TimePicker), typeof(HutchTimePickerRenderer))]
namespace InspirePhone.Droid
{
    public class HutchTimePickerRenderer : TimePickerRenderer
    {
        public HutchTimePickerRenderer(Context context) : base(context) { }
        public HutchTimePickerRenderer() : base(null)
        {
            // Only the Context overload is usable.
            throw new System.Exception("Calling the constructor for HutchTimePickerRenderer without a context is not supported");
        }
        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);
            // The check makes the outline assignment happen once, on first attachment, rather than
            // on every element change.
            if (e.OldElement == null)
            {
                // Add border
                Control.Background = HutchOutlineShape.GetOutline();
            }
        }
    }
}
