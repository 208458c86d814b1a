/*
 * Renders every Xamarin.Forms Label on Android through this class, so that web addresses, email
 * addresses, phone numbers and map addresses in the text become tappable links.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using InspirePhone.Droid;
using Android.Text.Util;

[assembly: ExportRenderer(typeof(Label), typeof(HutchHyperlinkLabelRenderer))]
namespace InspirePhone.Droid
{
    public class HutchHyperlinkLabelRenderer : LabelRenderer
    {
        public HutchHyperlinkLabelRenderer(Context context) : base(context) { }
        public HutchHyperlinkLabelRenderer() : base(null)
        {
            throw new System.Exception("Calling the constructor for HutchHyperlinkLabelRenderer without a context is not supported");
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // Unlike the outline renderers, this runs on every element change, not only on first
            // attachment.
            Linkify.AddLinks(Control, MatchOptions.All);
        }
    }
}
