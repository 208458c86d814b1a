/*
 * Draws every Xamarin.Forms Entry on Android with the shared gray rounded outline: the assembly
 * attribute registers this renderer, which puts HutchOutlineShape's drawable behind the native
 * text field on first attachment.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using InspirePhone.Droid;

[assembly: ExportRenderer(typeof(Entry), typeof(HutchEntryRenderer))]
namespace InspirePhone.Droid
{
    public class HutchEntryRenderer : EntryRenderer
    {
        public HutchEntryRenderer(Context context) : base(context) { }
        public HutchEntryRenderer() : base(null)
        {
            // Only the Context overload can build a working renderer.
            throw new System.Exception("Calling the constructor for HutchEntryRenderer without a context is not supported");
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // Runs only when no previous element existed, so the outline is set once per native
            // control.
            if (e.OldElement == null)
            {
                // Add border
                Control.Background = HutchOutlineShape.GetOutline();
            }
        }
    }
}
