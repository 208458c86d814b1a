using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.Widget;
using CarouselView.FormsPlugin.Abstractions;
using FFImageLoading.Forms;
using LabelHtml.Forms.Plugin.Abstractions;
using Rg.Plugins.Popup.Services;
using SkiaSharp.Views.Forms;
using Telerik.XamarinForms.Chart;
using Telerik.XamarinForms.DataVisualization.Gauges;
using Telerik.XamarinForms.Input;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Forms = Xamarin.Forms.Forms;

namespace InspireHost
{
    // One screen as the person sees it: lines of text, and the things on it that can be used, numbered in order.
    sealed class Screen
    {
        public sealed class Target
        {
            public int Number;
            public string Text;
            public Action Tap;
            public Action<string> Set;
            public Action<bool> Swipe;
        }

        public readonly List<string> Lines = new List<string>();
        public readonly List<Target> Targets = new List<Target>();

        // Something was done while the screen was made that the app may answer (a page loaded, a chart made, a drawing).
        public bool Changed;
    }

    // The renderer stand-in: draws the page on top (or the alert, or the popup over it) as text. An element gets the
    // renderer the app exports for it the first time it is shown; a chart is made, a canvas painted, a carousel's item
    // made from its template and a web view's page loaded as the device would when they come into view.
    sealed class Renderer
    {
        readonly Browser browser = new Browser();
        readonly ConditionalWeakTable<Element, object> shown = new ConditionalWeakTable<Element, object>();
        readonly ConditionalWeakTable<CarouselViewControl, Dictionary<object, View>> carouselItems = new ConditionalWeakTable<CarouselViewControl, Dictionary<object, View>>();
        Screen screen;
        int depth, rows, cards;

        // The text last written: what a control with no name of its own is named by, as the label above it.
        string caption;

        public Screen Render(AlertArguments alert)
        {
            screen = new Screen();
            depth = 0;
            Page main = Application.Current?.MainPage;
            if (main == null)
            {
                Line("(no page yet)");
                return screen;
            }
            Page page = Visible(main.Navigation.ModalStack.LastOrDefault() ?? main);
            Line($"=== {page.Title} ({page.GetType().Name}) ===");
            Page popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (alert != null)
            {
                Line("--- alert ---");
                Line(alert.Title);
                Line(alert.Message);
                if (alert.Accept != null)
                {
                    Add(new Screen.Target { Text = alert.Accept, Tap = () => alert.SetResult(true) }, $"button \"{alert.Accept}\"");
                }
                Add(new Screen.Target { Text = alert.Cancel, Tap = () => alert.SetResult(false) }, $"button \"{alert.Cancel}\"");
            }
            else if (popup != null)
            {
                Line($"--- popup ({popup.GetType().Name}) ---");
                Walk(popup);
            }
            else
            {
                Walk(page);
            }
            return screen;
        }

        static Page Visible(Page page) => page is NavigationPage navigation ? Visible(navigation.CurrentPage) : page;

        void Walk(Element element)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            bool first = !shown.TryGetValue(element, out _);
            if (first)
            {
                shown.Add(element, null);
            }
            var taps = element is Label ? null : (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            if (taps?.Count > 0)
            {
                Screen.Target target = Add(new Screen.Target { Tap = () => taps.ForEach(t => t.SendTapped(element)) }, "tap:");
                int line = screen.Lines.Count - 1, from = screen.Lines.Count;
                Nested(() => Content(element, first));
                target.Text = Summary(from);
                if (target.Text.Length == 0)
                {
                    // A tapped area with nothing written in it is named by what it lies over in its grid, else by its image.
                    var covered = (element.Parent as Grid)?.Children.Where(c => c != element && Overlap(c, element, Grid.RowProperty, Grid.RowSpanProperty)
                        && Overlap(c, element, Grid.ColumnProperty, Grid.ColumnSpanProperty)).ToList() ?? new List<View>();
                    target.Text = Describe(covered, false);
                    target.Text = target.Text.Length > 0 ? target.Text : Describe(new[] { element }, true);
                    target.Text = target.Text.Length > 0 ? target.Text : Describe(covered, true);
                    screen.Lines[line] += " " + (target.Text.Length > 0 ? target.Text : element.GetType().Name);
                }
            }
            else
            {
                Content(element, first);
            }
        }

        // What fails to draw (on a device, the app would stop) is shown in its place.
        void Content(Element element, bool first)
        {
            try
            {
                if (first && element is VisualElement view && Forms.Context != null)
                {
                    IVisualElementRenderer renderer = Platform.CreateRendererWithContext(view, Forms.Context);
                    if (renderer != null)
                    {
                        Platform.SetRenderer(view, renderer);
                    }
                }
                Draw(element, first);
            }
            catch (Exception e)
            {
                Line($"!! {element.GetType().Name} can't be drawn: {e.GetType().Name}: {e.Message}");
            }
        }

        void Draw(Element element, bool first)
        {
            switch (element)
            {
                case HtmlLabel html:
                    foreach (object item in WebPage.Parse(html.Text, null).Items)
                    {
                        if (item is WebPage.Link link)
                        {
                            Add(new Screen.Target { Text = link.Text, Tap = () => Device.OpenUri(new Uri(link.Href)) }, $"link \"{link.Text}\" {link.Href}");
                        }
                        else
                        {
                            Line(item.ToString());
                        }
                    }
                    break;
                case Label label:
                    WriteLabel(label);
                    break;
                case Button button:
                    Add(new Screen.Target { Text = button.Text, Tap = button.SendClicked }, $"button \"{button.Text}\"" + (button.IsEnabled ? "" : " (disabled)"));
                    break;
                case InputView input:
                    string text = input is Entry entry && entry.IsPassword ? new string('*', input.Text?.Length ?? 0) : input.Text;
                    string kind = input is Editor ? "editor" : "entry";
                    Add(new Screen.Target { Text = string.IsNullOrEmpty(input.Placeholder) ? caption : input.Placeholder, Set = v => input.Text = v },
                        string.IsNullOrEmpty(input.Placeholder) ? $"{kind}: {text}" : $"{kind} \"{input.Placeholder}\": {text}");
                    break;
                case Switch toggle:
                    Add(new Screen.Target { Text = caption + " switch", Tap = () => toggle.IsToggled = !toggle.IsToggled, Set = v => toggle.IsToggled = v == null ? !toggle.IsToggled : OnOff(v) },
                        "switch: " + (toggle.IsToggled ? "on" : "off"));
                    break;
                case Slider slider:
                    Add(new Screen.Target { Text = caption + " slider", Set = v => slider.Value = double.Parse(v, CultureInfo.InvariantCulture) },
                        $"slider: {Format(slider.Value)} ({Format(slider.Minimum)} to {Format(slider.Maximum)})");
                    break;
                case Picker picker:
                    Add(new Screen.Target { Text = string.IsNullOrEmpty(picker.Title) ? caption : picker.Title, Set = v => picker.SelectedIndex = Choose(picker.Items, v) },
                        $"picker \"{picker.Title}\": {(picker.SelectedIndex < 0 ? "" : picker.Items[picker.SelectedIndex])} (choices: {string.Join(" | ", picker.Items)})");
                    break;
                case DatePicker date:
                    Add(new Screen.Target { Text = caption + " date", Set = v => date.Date = DateTime.Parse(v, CultureInfo.InvariantCulture) }, $"date: {date.Date:yyyy-MM-dd}");
                    break;
                case TimePicker time:
                    Add(new Screen.Target { Text = caption + " time", Set = v => time.Time = TimeSpan.Parse(v, CultureInfo.InvariantCulture) }, $"time: {time.Time:hh\\:mm}");
                    break;
                case ListView list:
                    WriteList(list);
                    break;
                case CarouselViewControl carousel:
                    WriteCarousel(carousel);
                    break;
                case WebView web:
                    WriteWeb(web);
                    break;
                case RadSideDrawer drawer when drawer.IsOpen:
                    Add(new Screen.Target { Text = "close drawer", Tap = () => drawer.IsOpen = false }, "close drawer");
                    Walk(drawer.DrawerContent);
                    break;
                case RadSideDrawer drawer:
                    Walk(drawer.MainContent);
                    break;
                case RadExpander expander:
                    Walk(expander.Header);
                    if (expander.IsExpanded)
                    {
                        Nested(() => Walk(expander.Content));
                    }
                    break;
                case RadCalendar calendar:
                    WriteCalendar(calendar);
                    break;
                case RadCartesianChart chart:
                    if (first)
                    {
                        chart.SendNativeControlLoaded();
                        screen.Changed = true;
                    }
                    foreach (CartesianSeries series in chart.Series)
                    {
                        Line("chart: " + string.Join(", ", (series.ItemsSource?.Cast<object>() ?? new object[0]).Select(p => Point(series, p))));
                    }
                    break;
                case RadRadialGauge gauge:
                    Line($"gauge: {string.Join(", ", gauge.Indicators.Select(i => Format(i.Value)))} ({Format(gauge.Axis?.Minimum)} to {Format(gauge.Axis?.Maximum)})");
                    break;
                case SKCanvasView canvas:
                    if (first)
                    {
                        canvas.SendPaintSurface((int)(canvas.WidthRequest > 0 ? canvas.WidthRequest : 360), (int)(canvas.HeightRequest > 0 ? canvas.HeightRequest : 360));
                        screen.Changed = true;
                    }
                    Line("(drawing)");
                    break;
                case View image when cards > 0 && ((image as Image)?.Source ?? (image as CachedImage)?.Source) is ImageSource source:
                    // An image on a card (its icon, a badge) is shown by its name.
                    Line($"({source})");
                    break;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                    {
                        Line("(busy)");
                    }
                    break;
                default:
                    bool card = element is Frame;
                    depth += card ? 1 : 0;
                    cards += card ? 1 : 0;
                    foreach (VisualElement child in element.LogicalChildren.OfType<VisualElement>().ToList())
                    {
                        Walk(child);
                    }
                    depth -= card ? 1 : 0;
                    cards -= card ? 1 : 0;
                    break;
            }
        }

        // Bold text in a list's row (the look of a chosen item) is shown between asterisks.
        void WriteLabel(Label label)
        {
            string text = label.FormattedText?.ToString() ?? label.Text;
            text = rows > 0 && label.FontAttributes.HasFlag(FontAttributes.Bold) && !string.IsNullOrWhiteSpace(text) ? $"*{text}*" : text;
            var taps = label.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            if (taps.Count > 0)
            {
                Add(new Screen.Target { Text = text ?? "", Tap = () => taps.ForEach(t => t.SendTapped(label)) }, text);
            }
            else if (!string.IsNullOrWhiteSpace(text))
            {
                Line(text);
            }
            foreach (Span span in label.FormattedText?.Spans ?? new Span[0])
            {
                var spanTaps = span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                if (spanTaps.Count > 0)
                {
                    Add(new Screen.Target { Text = span.Text, Tap = () => spanTaps.ForEach(t => t.SendTapped(span)) }, "link: " + span.Text);
                }
            }
            foreach (KeyValuePair<string, string> link in (Platform.GetRenderer(label) as LabelRenderer)?.Control?.Links ?? new KeyValuePair<string, string>[0])
            {
                Add(new Screen.Target { Text = link.Key, Tap = () => Device.OpenUri(new Uri(link.Value)) }, $"link \"{link.Key}\" {link.Value}");
            }
        }

        void WriteList(ListView list)
        {
            Walk(list.Header as View);
            List<object> groups = list.IsGroupingEnabled ? list.ItemsSource?.Cast<object>().ToList() : null;
            foreach (Cell cell in list.TemplatedItems)
            {
                object item = cell.BindingContext;
                View view = (cell as ViewCell)?.View;
                if (groups != null && groups.Contains(item) || view?.IsVisible == false)
                {
                    Walk(view);
                    continue;
                }
                Screen.Target row = Add(new Screen.Target { Tap = () => list.NotifyRowTapped(item) }, item != null && item == list.SelectedItem ? "row (selected):" : "row:");
                int from = screen.Lines.Count;
                rows++;
                Nested(() => Walk(view));
                rows--;
                row.Text = Summary(from);
            }
            Walk(list.Footer as View);
        }

        void WriteCarousel(CarouselViewControl carousel)
        {
            List<object> items = carousel.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (items.Count == 0)
            {
                return;
            }
            int position = Math.Max(0, Math.Min(carousel.Position, items.Count - 1));
            Dictionary<object, View> views = carouselItems.GetValue(carousel, c => new Dictionary<object, View>(ReferenceEqualityComparer.Instance));
            if (!views.TryGetValue(items[position], out View view))
            {
                view = items[position] as View ?? (View)carousel.ItemTemplate.SelectDataTemplate(items[position], carousel).CreateContent();
                view.BindingContext = items[position];
                view.Parent = carousel;
                views[items[position]] = view;
            }
            Add(new Screen.Target { Text = "carousel", Swipe = forward => carousel.Position = Math.Max(0, Math.Min(items.Count - 1, position + (forward ? 1 : -1))) },
                $"carousel: {position + 1} of {items.Count}");
            Nested(() => Walk(view));
        }

        void WriteWeb(WebView web)
        {
            screen.Changed |= browser.Update(web, out WebPage page);
            Line("web page: " + (page?.Url ?? ""));
            Nested(() =>
            {
                foreach (object item in page?.Items ?? new List<object>())
                {
                    switch (item)
                    {
                        case WebPage.Link link:
                            Add(new Screen.Target { Text = link.Text.Trim(), Tap = () => browser.Follow(web, link.Href) }, $"link \"{link.Text.Trim()}\" {link.Href}");
                            break;
                        case WebPage.Field field:
                            string value = field.Form.Values[field.Name];
                            Add(new Screen.Target { Text = field.Label, Set = v => field.Form.Values[field.Name] = v }, $"field \"{field.Label}\": {(field.IsPassword ? new string('*', value.Length) : value)}");
                            break;
                        case WebPage.Submit submit:
                            Add(new Screen.Target { Text = submit.Text.Trim(), Tap = () => browser.Send(web, submit.Form) }, $"button \"{submit.Text.Trim()}\"");
                            break;
                        default:
                            Line(item.ToString());
                            break;
                    }
                }
            });
        }

        void WriteCalendar(RadCalendar calendar)
        {
            Add(new Screen.Target
            {
                Text = "calendar",
                Set = v => calendar.SelectedDate = DateTime.Parse(v, CultureInfo.InvariantCulture),
                Swipe = forward => calendar.DisplayDate = calendar.DisplayDate.AddMonths(forward ? 1 : -1)
            }, $"calendar: {calendar.DisplayDate.ToString("MMMM yyyy", CultureInfo.InvariantCulture)}, selected {Format(calendar.SelectedDate)}");
            var month = (calendar.AppointmentsSource ?? new IAppointment[0]).Where(a => a.StartDate.Year == calendar.DisplayDate.Year && a.StartDate.Month == calendar.DisplayDate.Month);
            Nested(() =>
            {
                foreach (IAppointment appointment in month.OrderBy(a => a.StartDate))
                {
                    Line($"{appointment.StartDate:yyyy-MM-dd HH:mm} {appointment.Title} {appointment.Detail}");
                }
            });
        }

        static bool Overlap(BindableObject a, BindableObject b, BindableProperty start, BindableProperty span)
        {
            int aStart = (int)a.GetValue(start), bStart = (int)b.GetValue(start);
            return aStart < bStart + (int)b.GetValue(span) && bStart < aStart + (int)a.GetValue(span);
        }

        // The text written in the visible elements, or the names of their images.
        static string Describe(IEnumerable<Element> elements, bool images)
        {
            return string.Join(" ", elements.Where(e => !(e is VisualElement visual) || visual.IsVisible).Select(e =>
                (images ? ((e as Image)?.Source ?? (e as CachedImage)?.Source)?.ToString() : (e as Label)?.FormattedText?.ToString() ?? (e as Label)?.Text ?? (e as Button)?.Text)
                ?? Describe(e.LogicalChildren, images)).Where(d => d.Length > 0));
        }

        static string Point(CartesianSeries series, object point)
        {
            switch (series)
            {
                case CategoricalSeries categorical:
                    return $"{Format(categorical.CategoryBinding?.GetValue(point))}: {Format(categorical.ValueBinding?.GetValue(point))}";
                case ScatterPointSeries scatter:
                    return $"({Format(scatter.XValueBinding?.GetValue(point))}, {Format(scatter.YValueBinding?.GetValue(point))})";
                default:
                    return Format(point);
            }
        }

        static string Format(object value)
        {
            switch (value)
            {
                case double number:
                    return number.ToString("0.##", CultureInfo.InvariantCulture);
                case DateTime date:
                    return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        static bool OnOff(string value)
        {
            return new[] { "on", "true", "yes", "1" }.Contains(value.Trim().ToLowerInvariant())
                || (new[] { "off", "false", "no", "0" }.Contains(value.Trim().ToLowerInvariant()) ? false : throw new FormatException($"'{value}' is not on or off"));
        }

        // The choice named by its text (or the start of it), else by its number from 1.
        static int Choose(IList<string> items, string value)
        {
            int index = items.ToList().FindIndex(i => string.Equals(i, value, StringComparison.OrdinalIgnoreCase));
            index = index >= 0 ? index : items.ToList().FindIndex(i => i != null && i.StartsWith(value, StringComparison.OrdinalIgnoreCase));
            if (index < 0 && int.TryParse(value, out int number) && number >= 1 && number <= items.Count)
            {
                index = number - 1;
            }
            return index >= 0 ? index : throw new FormatException($"'{value}' is not one of the choices");
        }

        void Nested(Action write)
        {
            depth++;
            write();
            depth--;
        }

        void Line(string text)
        {
            foreach (string line in (text ?? "").Split('\n').Where(l => l.Trim().Length > 0))
            {
                screen.Lines.Add(new string(' ', depth * 2) + line.TrimEnd());
                caption = line.Trim();
            }
        }

        Screen.Target Add(Screen.Target target, string text)
        {
            target.Number = screen.Targets.Count + 1;
            screen.Targets.Add(target);
            screen.Lines.Add(new string(' ', depth * 2) + $"[{target.Number}] " + (text ?? "").Replace('\n', ' '));
            return target;
        }

        // The text of the lines written since from, without their numbers: what a row or a tapped area is named by.
        string Summary(int from)
        {
            return string.Join(" ", screen.Lines.Skip(from).Select(l => System.Text.RegularExpressions.Regex.Replace(l.Trim(), @"^\[\d+\] ", "")));
        }
    }
}
