// Stand-in for LabelHtml.Forms.Plugin (assembly HtmlLabel.Forms.Plugin): HtmlLabel is a Label whose Text may hold
// HTML, which the renderer formats on a device; HtmlLabelRenderer.Initialize is the device's set-up call.
using Xamarin.Forms;

namespace LabelHtml.Forms.Plugin.Abstractions
{
    public class HtmlLabel : Label
    {
    }
}

namespace LabelHtml.Forms.Plugin.Droid
{
    public class HtmlLabelRenderer
    {
        // Registers the renderer on a device: there is no renderer here.
        public static void Initialize()
        {
        }
    }
}
