// Stand-in of Android.Webkit (Mono.Android): a web view that fetches its page over HTTP and shows the page's text.
using System;
using System.Collections.Generic;
using System.Net.Http;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public abstract class WebSettings : Java.Lang.Object
	{
		public class LayoutAlgorithm : Java.Lang.Object
		{
			public static LayoutAlgorithm Normal { get; } = new LayoutAlgorithm();
			public static LayoutAlgorithm SingleColumn { get; } = new LayoutAlgorithm();
			public static LayoutAlgorithm NarrowColumns { get; } = new LayoutAlgorithm();
		}
		public bool JavaScriptEnabled { get; set; }
		public bool DomStorageEnabled { get; set; }
		public bool BuiltInZoomControls { get; set; }
		public bool LoadWithOverviewMode { get; set; }
		public bool UseWideViewPort { get; set; }
		public void SetLayoutAlgorithm(LayoutAlgorithm l) { }
		public void SetSupportZoom(bool support) { }
		internal sealed class Impl : WebSettings { }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public WebViewClient() { }
		public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
		public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
		public virtual void OnPageFinished(WebView view, string url) { }
	}
	public class WebChromeClient : Java.Lang.Object { }

	public class WebView : ViewGroup
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		public WebView(Context context) : base(context) { }
		public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		WebViewClient client = new WebViewClient();
		readonly List<string> history = new List<string>();
		string pageText;
		int loads;
		public WebSettings Settings { get; } = new WebSettings.Impl();
		public string Url { get; private set; }
		public void SetWebViewClient(WebViewClient c) => client = c ?? new WebViewClient();
		public void SetWebChromeClient(WebChromeClient c) { }
		public bool CanGoBack() => history.Count > 1;
		public void GoBack() { if (CanGoBack()) { history.RemoveAt(history.Count - 1); var u = history[history.Count - 1]; history.RemoveAt(history.Count - 1); Load(u); } }
		public void Reload() { if (Url != null) { history.RemoveAt(history.Count - 1); Load(Url); } }
		public void ClearCache(bool includeDiskFiles) { }
		public void ClearHistory() { if (history.Count > 1) history.RemoveRange(0, history.Count - 1); }
		public void ClearMatches() { }
		public void StopLoading() { }
		public void LoadUrl(string url) => Load(url);
		public void LoadData(string data, string mimeType, string encoding) => Show("data:", data);
		public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Show(baseUrl ?? "data:", data);

		/// <summary>Fetches the page on a worker thread; OnPageStarted/OnPageFinished run on the main loop.</summary>
		void Load(string url)
		{
			Url = url;
			history.Add(url);
			var n = ++loads;
			client.OnPageStarted(this, url, null);
			// Only addresses starting with http are fetched; any other address finishes at once
			// with no page text, where Android would load file, data and other schemes.
			if (!url.StartsWith("http")) { Finish(n, url, null); return; }
			System.Threading.Tasks.Task.Run(async () =>
			{
				string html;
				try { html = await http.GetStringAsync(url); } catch (Exception e) { html = "(page not loaded: " + e.Message + ")"; }
				Loop.Post(() => Finish(n, url, html));
			});
		}
		void Finish(int n, string url, string html)
		{
			if (n != loads) return;
			// Scripts are removed and never run, whatever Settings.JavaScriptEnabled says, and
			// only the page's text is kept.
			pageText = html == null ? null : Android.Text.Html.ToText(System.Text.RegularExpressions.Regex.Replace(html, "(?is)<(script|style|head)[^>]*>.*?</\\1>", ""));
			client.OnPageFinished(this, url);
		}
		void Show(string url, string html) { Url = url; var n = ++loads; client.OnPageStarted(this, url, null); Finish(n, url, html); }

		/// <summary>The person taps a link of the page: the app's client may take it, else the view loads it.</summary>
		internal override void OnHostType(string url)
		{
			if (!client.ShouldOverrideUrlLoading(this, url)) Load(url);
		}
		internal override string ScreenState()
		{
			var text = pageText ?? "";
			if (text.Length > 400) text = text.Substring(0, 400) + "...";
			return "<" + Url + "> " + System.Text.RegularExpressions.Regex.Replace(text, "\\s+", " ");
		}
	}
}
