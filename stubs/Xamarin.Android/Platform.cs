// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init (which registers the renderers an app exports),
// FormsAppCompatActivity (loads the application, starts it, takes the back button), the renderer bases whose
// OnElementChanged the app overrides, and ToAndroid. The host program, as the platform, creates an element's renderer
// when it first shows the element (Platform.CreateRendererWithContext); what it shows is text, drawn from the elements.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;

namespace Xamarin.Forms
{
    // The renderer (target) the platform uses for an element type (handler) and the types derived from it.
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : Attribute
    {
        public ExportRendererAttribute(Type handler, Type target)
        {
            Handler = handler;
            Target = target;
        }

        public Type Handler { get; }
        public Type Target { get; }
    }

    public static class Forms
    {
        static readonly Dictionary<Type, Type> renderers = new Dictionary<Type, Type>();

        public static Context Context { get; private set; }
        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                foreach (ExportRendererAttribute export in assembly.GetCustomAttributes<ExportRendererAttribute>())
                {
                    renderers[export.Handler] = export.Target;
                }
            }
            IsInitialized = true;
        }

        internal static Type GetRendererType(Type elementType)
        {
            for (Type type = elementType; type != null; type = type.BaseType)
            {
                if (renderers.TryGetValue(type, out Type renderer))
                {
                    return renderer;
                }
            }
            return null;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self)
        {
            return new AColor((byte)(255 * self.R), (byte)(255 * self.G), (byte)(255 * self.B), (byte)(255 * self.A));
        }
    }

    public class FormsAppCompatActivity : Activity
    {
        Application application;

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            Application.Current = application;
        }

        protected override void OnStart()
        {
            base.OnStart();
            application.SendStart();
        }

        // The page on top (the last modal page, else the main page) takes the back button first; a modal page that
        // doesn't is closed; else the activity finishes.
        public override void OnBackPressed()
        {
            Page main = application.MainPage;
            Page root = main.Navigation.ModalStack.LastOrDefault() ?? main;
            if (root.SendBackButtonPressed())
            {
                return;
            }
            if (root != main)
            {
                main.Navigation.PopModalAsync();
                return;
            }
            base.OnBackPressed();
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
    }

    public static class Platform
    {
        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> shown = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

        // The renderer exported for the element's type, given the element; null when the app exports none.
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            Type type = Forms.GetRendererType(element.GetType());
            if (type == null)
            {
                return null;
            }
            var renderer = (IVisualElementRenderer)Activator.CreateInstance(type, context);
            renderer.SetElement(element);
            return renderer;
        }

        public static IVisualElementRenderer GetRenderer(VisualElement element)
        {
            return shown.TryGetValue(element, out IVisualElementRenderer renderer) ? renderer : null;
        }

        public static void SetRenderer(VisualElement element, IVisualElementRenderer renderer)
        {
            shown.AddOrUpdate(element, renderer);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : AView, IVisualElementRenderer where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;
        AView IVisualElementRenderer.View => this;

        public void SetElement(VisualElement element)
        {
            TView oldElement = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, Element));
        }

        // The native control is made when the renderer is given its first element.
        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (e.NewElement != null && Control == null)
            {
                Control = CreateNativeControl();
            }
        }

        protected virtual TNativeView CreateNativeControl()
        {
            return (TNativeView)Activator.CreateInstance(typeof(TNativeView), Context);
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, EditText>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }
    }

    public class EditorRenderer : ViewRenderer<Editor, EditText>
    {
        public EditorRenderer(Context context) : base(context)
        {
        }
    }

    public class PickerRenderer : ViewRenderer<Picker, EditText>
    {
        public PickerRenderer(Context context) : base(context)
        {
        }
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, EditText>
    {
        public DatePickerRenderer(Context context) : base(context)
        {
        }
    }

    public class TimePickerRenderer : ViewRenderer<TimePicker, EditText>
    {
        public TimePickerRenderer(Context context) : base(context)
        {
        }
    }

    // The label's text in a TextView, kept up to date as the label changes.
    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
            {
                e.OldElement.PropertyChanged -= ElementPropertyChanged;
            }
            if (e.NewElement != null)
            {
                e.NewElement.PropertyChanged += ElementPropertyChanged;
                UpdateText();
            }
        }

        void ElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Label.Text) || e.PropertyName == nameof(Label.FormattedText))
            {
                UpdateText();
            }
        }

        void UpdateText()
        {
            Control.Text = Element.FormattedText?.ToString() ?? Element.Text;
        }
    }
}
