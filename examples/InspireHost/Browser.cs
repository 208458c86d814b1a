using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace InspireHost
{
    // A web page as text: its lines of text, links, form fields and buttons, in page order.
    sealed class WebPage
    {
        public string Url;
        public readonly List<object> Items = new List<object>();

        public sealed class Link
        {
            public string Text;
            public string Href;
        }

        public sealed class Form
        {
            public string Action;
            public string Method;
            public readonly List<KeyValuePair<string, string>> Hidden = new List<KeyValuePair<string, string>>();
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        }

        public sealed class Field
        {
            public Form Form;
            public string Name;
            public string Label;
            public bool IsPassword;
        }

        public sealed class Submit
        {
            public Form Form;
            public string Text;
        }

        static readonly Regex Tokens = new Regex(@"<!--.*?-->|<[!?][^>]*>|<(/?)(\w+)([^>]*)>|([^<]+)", RegexOptions.Singleline);
        static readonly Regex Attributes = new Regex(@"([\w-]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))");
        static readonly HashSet<string> Blocks = new HashSet<string> { "p", "div", "br", "h1", "h2", "h3", "h4", "li", "tr", "form", "ul", "ol", "table", "section", "header", "footer", "title" };

        // The page the html makes; its addresses are taken relative to baseUrl.
        public static WebPage Parse(string html, string baseUrl)
        {
            var page = new WebPage { Url = baseUrl };
            string text = "", label = null, skip = null;
            Link link = null;
            Submit button = null;
            Form form = null;
            void Flush()
            {
                if (text.Trim().Length > 0)
                {
                    page.Items.Add(Regex.Replace(text, @"\s+", " ").Trim());
                }
                text = "";
            }
            foreach (Match token in Tokens.Matches(html ?? ""))
            {
                string tag = token.Groups[2].Value.ToLowerInvariant();
                bool closing = token.Groups[1].Length > 0;
                if (skip != null)
                {
                    skip = closing && tag == skip ? null : skip;
                    continue;
                }
                if (token.Groups[4].Success)
                {
                    string words = WebUtility.HtmlDecode(token.Groups[4].Value);
                    if (link != null) link.Text += words;
                    else if (button != null) button.Text += words;
                    else text += words;
                    if (label != null) label += words;
                    continue;
                }
                var attributes = new Dictionary<string, string>();
                foreach (Match a in Attributes.Matches(token.Groups[3].Value))
                {
                    attributes.TryAdd(a.Groups[1].Value.ToLowerInvariant(), WebUtility.HtmlDecode(a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Value));
                }
                string Attribute(string name) => attributes.TryGetValue(name, out string value) ? value : null;
                if (Blocks.Contains(tag))
                {
                    Flush();
                }
                switch (closing ? "/" + tag : tag)
                {
                    case "script":
                    case "style":
                    case "title":
                        skip = tag;
                        break;
                    case "form":
                        form = new Form { Action = Absolute(baseUrl, Attribute("action") ?? ""), Method = (Attribute("method") ?? "get").ToUpperInvariant() };
                        break;
                    case "label":
                        label = "";
                        break;
                    case "/label":
                        label = null;
                        break;
                    case "a":
                        Flush();
                        link = new Link { Text = "", Href = Absolute(baseUrl, Attribute("href") ?? "") };
                        break;
                    case "/a" when link != null:
                        page.Items.Add(link);
                        link = null;
                        break;
                    case "button":
                        Flush();
                        button = new Submit { Form = form, Text = "" };
                        break;
                    case "/button" when button != null:
                        page.Items.Add(button);
                        button = null;
                        break;
                    case "input":
                        string type = (Attribute("type") ?? "text").ToLowerInvariant();
                        if (type == "hidden")
                        {
                            form?.Hidden.Add(new KeyValuePair<string, string>(Attribute("name"), Attribute("value") ?? ""));
                        }
                        else if (type == "submit")
                        {
                            Flush();
                            page.Items.Add(new Submit { Form = form, Text = Attribute("value") ?? "Submit" });
                        }
                        else if (form != null && Attribute("name") != null)
                        {
                            string name = Attribute("name");
                            form.Values[name] = Attribute("value") ?? "";
                            string shown = Attribute("placeholder") ?? (label?.Trim().Length > 0 ? label.Trim() : name);
                            text = label != null && text.Trim() == label.Trim() ? "" : text;
                            Flush();
                            page.Items.Add(new Field { Form = form, Name = name, Label = shown, IsPassword = type == "password" });
                        }
                        break;
                }
            }
            Flush();
            return page;
        }

        public static WebPage Message(string url, string text)
        {
            var page = new WebPage { Url = url };
            page.Items.Add(text);
            return page;
        }

        static string Absolute(string baseUrl, string href)
        {
            return Uri.TryCreate(baseUrl, UriKind.Absolute, out Uri root) && Uri.TryCreate(root, href, out Uri uri) ? uri.ToString() : href;
        }
    }

    // The web views' side of the platform: each WebView loads the page its Source names, over HTTP, and reports each
    // navigation (its own, a link followed, a form sent, each redirect) to the app through SendNavigating first.
    sealed class Browser
    {
        sealed class State
        {
            public string Source;
            public string Back;
            public WebPage Page;
        }

        readonly HttpClient client = new HttpClient(new SocketsHttpHandler { AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(30) };
        readonly ConditionalWeakTable<WebView, State> states = new ConditionalWeakTable<WebView, State>();

        // The page the view shows, loading it first when its Source changed or the app went back (the view reported
        // the navigation); true when it did.
        public bool Update(WebView view, out WebPage page)
        {
            State state = StateOf(view);
            string source = view.Source is UrlWebViewSource url ? url.Url : (view.Source as HtmlWebViewSource)?.Html;
            bool loading = source != state.Source;
            if (loading)
            {
                state.Source = source;
                if (view.Source is HtmlWebViewSource html)
                {
                    state.Page = WebPage.Parse(html.Html, html.BaseUrl);
                }
                else if (source != null)
                {
                    Go(view, state, source, HttpMethod.Get, null, true);
                }
            }
            else if (state.Back != null)
            {
                loading = true;
                Go(view, state, state.Back, HttpMethod.Get, null, false);
                state.Back = null;
            }
            page = state.Page;
            return loading;
        }

        State StateOf(WebView view)
        {
            return states.GetValue(view, v =>
            {
                var created = new State();
                v.Navigated += (s, e) => created.Back = e.NavigationEvent == WebNavigationEvent.Back ? e.Url : created.Back;
                return created;
            });
        }

        public void Follow(WebView view, string url)
        {
            Go(view, StateOf(view), url, HttpMethod.Get, null, true);
        }

        public void Send(WebView view, WebPage.Form form)
        {
            var fields = form.Hidden.Concat(form.Values).Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? ""));
            string query = string.Join("&", fields);
            if (form.Method == "POST")
            {
                Go(view, StateOf(view), form.Action, HttpMethod.Post, new StringContent(query, null, "application/x-www-form-urlencoded"), true);
            }
            else
            {
                Go(view, StateOf(view), form.Action.Split('?')[0] + "?" + query, HttpMethod.Get, null, true);
            }
        }

        void Go(WebView view, State state, string url, HttpMethod method, HttpContent content, bool report)
        {
            while (true)
            {
                if (report && !view.SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url)))
                {
                    return;
                }
                if (!url.StartsWith("http:") && !url.StartsWith("https:"))
                {
                    state.Page = WebPage.Message(url, "The address " + url + " can't be opened here.");
                    return;
                }
                HttpResponseMessage response;
                try
                {
                    response = client.Send(new HttpRequestMessage(method, url) { Content = content });
                }
                catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
                {
                    state.Page = WebPage.Message(url, "Web page not available: " + e.Message);
                    return;
                }
                if ((int)response.StatusCode >= 300 && (int)response.StatusCode < 400 && response.Headers.Location != null)
                {
                    Uri location = response.Headers.Location;
                    url = location.IsAbsoluteUri ? location.OriginalString : new Uri(new Uri(url), location).ToString();
                    method = HttpMethod.Get;
                    content = null;
                    report = true;
                    continue;
                }
                using (var reader = new StreamReader(response.Content.ReadAsStream()))
                {
                    state.Page = WebPage.Parse(reader.ReadToEnd(), url);
                }
                return;
            }
        }
    }
}
