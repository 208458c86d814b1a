// Stand-in for Xamarin.Forms' WebView and its sources (Xamarin.Forms.Core). No page is loaded or drawn: the renderer
// stand-in reports each navigation through SendNavigating, which raises Navigating (cancellable) and Navigated.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public abstract class WebViewSource : Element
    {
        public static implicit operator WebViewSource(string url)
        {
            return new UrlWebViewSource { Url = url };
        }

        public static implicit operator WebViewSource(Uri url)
        {
            return new UrlWebViewSource { Url = url?.AbsoluteUri };
        }
    }

    public class UrlWebViewSource : WebViewSource
    {
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof(Url), typeof(string), typeof(UrlWebViewSource));

        public string Url { get => (string)GetValue(UrlProperty); set => SetValue(UrlProperty, value); }
    }

    public class HtmlWebViewSource : WebViewSource
    {
        public static readonly BindableProperty HtmlProperty = BindableProperty.Create(nameof(Html), typeof(string), typeof(HtmlWebViewSource));
        public static readonly BindableProperty BaseUrlProperty = BindableProperty.Create(nameof(BaseUrl), typeof(string), typeof(HtmlWebViewSource));

        public string Html { get => (string)GetValue(HtmlProperty); set => SetValue(HtmlProperty, value); }
        public string BaseUrl { get => (string)GetValue(BaseUrlProperty); set => SetValue(BaseUrlProperty, value); }
    }

    public enum WebNavigationEvent
    {
        Back = 1,
        Forward = 2,
        NewPage = 3,
        Refresh = 4
    }

    public enum WebNavigationResult
    {
        Success = 1,
        Cancel = 2,
        Timeout = 3,
        Failure = 4
    }

    public class WebNavigatingEventArgs : EventArgs
    {
        public WebNavigatingEventArgs(WebNavigationEvent navigationEvent, WebViewSource source, string url)
        {
            NavigationEvent = navigationEvent;
            Source = source;
            Url = url;
        }

        public WebNavigationEvent NavigationEvent { get; }
        public WebViewSource Source { get; }
        public string Url { get; }
        public bool Cancel { get; set; }
    }

    public class WebNavigatedEventArgs : EventArgs
    {
        public WebNavigatedEventArgs(WebNavigationEvent navigationEvent, WebViewSource source, string url, WebNavigationResult result)
        {
            NavigationEvent = navigationEvent;
            Source = source;
            Url = url;
            Result = result;
        }

        public WebNavigationEvent NavigationEvent { get; }
        public WebViewSource Source { get; }
        public string Url { get; }
        public WebNavigationResult Result { get; }
    }

    public class WebView : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(WebViewSource), typeof(WebView), null,
            propertyChanged: (b, o, n) => ((Element)b).ReplaceLogicalChild(o, n));

        readonly List<string> history = new List<string>();

        public WebViewSource Source { get => (WebViewSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }

        public bool CanGoBack => history.Count > 1;

        public event EventHandler<WebNavigatingEventArgs> Navigating;
        public event EventHandler<WebNavigatedEventArgs> Navigated;

        // The page is about to load url; unless a handler cancels, it becomes the current page of the history.
        public bool SendNavigating(WebNavigatingEventArgs args)
        {
            Navigating?.Invoke(this, args);
            if (args.Cancel)
            {
                return false;
            }
            history.Add(args.Url);
            Navigated?.Invoke(this, new WebNavigatedEventArgs(args.NavigationEvent, args.Source, args.Url, WebNavigationResult.Success));
            return true;
        }

        public void GoBack()
        {
            if (CanGoBack)
            {
                history.RemoveAt(history.Count - 1);
                string url = history[history.Count - 1];
                history.RemoveAt(history.Count - 1);
                SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.Back, new UrlWebViewSource { Url = url }, url));
            }
        }
    }
}
