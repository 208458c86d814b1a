/*
 * Registers this renderer for every Xamarin.Forms Editor on Android, so the native multi-line text
 * control gets the shared gray rounded outline from HutchOutlineShape as its background when first
 * attached.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using InspirePhone.Droid;

[assembly: ExportRenderer(typeof(Editor), typeof(HutchEditorRenderer))]
namespace InspirePhone.Droid
{
    public class HutchEditorRenderer : EditorRenderer
    {
        public HutchEditorRenderer(Context context) : base(context) { }
        public HutchEditorRenderer() : base(null)
        {
            // Construction without a Context is refused, so the Context overload above is the only
            // working one.
            throw new System.Exception("Calling the constructor for HutchEditorRenderer without a context is not supported");
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
           
            // Null only on first attachment, so the background is set just once.
            if (e.OldElement == null)
            {
                // Add border
                Control.Background = HutchOutlineShape.GetOutline();
            }
        }
    }
}
