// Stand-in of Android.Views.LayoutInflater (Mono.Android): builds views from the app's layout XML (embedded resources).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Host;
using Android.Util;

namespace Android.Views
{
	/// <summary>
	/// Reads layout XML text through AppState instead of compiled resources, and finds view classes
	/// by reflection with a per-name cache that ignores case.
	/// </summary>
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
		protected LayoutInflater(Context context) { Context = context; }
		public Context Context { get; }
		public static LayoutInflater From(Context context) => new LayoutInflater(context);

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var doc = AppState.LoadLayout(resource);
			return Inflate(doc.Root, root, attachToRoot);
		}

		View Inflate(XElement element, ViewGroup root, bool attachToRoot)
		{
			if (element.Name.LocalName == "merge")
			{
				if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				AddChildren(element, root);
				return root;
			}
			var view = CreateFromElement(element, root, out var lp);
			if (view is ViewGroup group) AddChildren(element, group);
			if (root != null && attachToRoot) { root.AddView(view, lp); return root; }
			if (lp != null) view.LayoutParameters = root != null ? root.ConvertLayoutParams(lp) : lp;
			return view;
		}

		void AddChildren(XElement element, ViewGroup parent)
		{
			foreach (var child in element.Elements())
			{
				switch (child.Name.LocalName)
				{
					// Skipped, where Android gives the parent focus or a tag.
					case "requestFocus": case "tag": continue;
					case "include":
						var layout = Attr(child, "layout");
						var included = Inflate(AppState.LoadLayout(AppState.ResourceId("layout", layout.Substring(layout.IndexOf('/') + 1))).Root, parent, true);
						var id = Attr(child, "id");
						// Only the include's id is applied here; its layout_ attributes are not,
						// unlike Android.
						if (id != null && parent.ChildCount > 0) parent.GetChildAt(parent.ChildCount - 1).Id = AppState.IdOf(id);
						continue;
					case "fragment":
						parent.AddView(InflateFragment(child, parent));
						continue;
				}
				var view = CreateFromElement(child, parent, out var lp);
				if (view is ViewGroup group) AddChildren(child, group);
				parent.AddView(view, lp);
			}
		}

		View InflateFragment(XElement element, ViewGroup parent)
		{
			var name = Attr(element, "name") ?? Attr(element, "class");
			var type = FindType(name) ?? throw new InflateException("Fragment class not found: " + name);
			var fragment = (FragmentBase)Activator.CreateInstance(type);
			var activity = AppState.ActivityOf(Context) ?? throw new InflateException("<fragment> needs an activity context");
			var core = fragment is Android.App.Fragment ? activity.FragmentManagerCore : ((Android.Support.V4.App.FragmentActivity)activity).SupportCore;
			var id = Attr(element, "id");
			var view = core.InflateInLayout(fragment, parent, id == null ? 0 : AppState.IdOf(id), Attr(element, "tag"));
			var lp = LayoutParamsOf(element);
			if (lp != null) view.LayoutParameters = lp;
			return view;
		}

		static string Attr(XElement e, string localName) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == localName)?.Value;

		View CreateFromElement(XElement element, ViewGroup parent, out ViewGroup.LayoutParams lp)
		{
			var name = element.Name.LocalName == "view" ? Attr(element, "class") : element.Name.LocalName;
			var type = FindType(name) ?? throw new InflateException("Binary XML: error inflating class " + name);
			var attrs = element.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new KeyValuePair<string, string>(a.Name.LocalName, a.Value)).ToList();
			var set = new XmlAttributeSet(attrs);
			View view;
			var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
			try
			{
				// Falls back to a Context-only constructor, where Android requires the (Context,
				// IAttributeSet) one.
				view = ctor != null ? (View)ctor.Invoke(new object[] { Context, set }) : (View)Activator.CreateInstance(type, Context);
			}
			catch (TargetInvocationException e) { throw new InflateException("Binary XML: error inflating class " + name + ": " + e.InnerException?.Message, e.InnerException); }
			foreach (var a in attrs) view.ApplyAttribute(a.Key, a.Value);
			lp = LayoutParamsOf(element);
			return view;
		}

		static ViewGroup.LayoutParams LayoutParamsOf(XElement element)
		{
			var w = Attr(element, "layout_width");
			var h = Attr(element, "layout_height");
			if (w == null && h == null) return null;
			// Per-side margins, layout_weight and other layout_ attributes are dropped here.
			var lp = new ViewGroup.MarginLayoutParams(Size(w), Size(h));
			var m = Attr(element, "layout_margin");
			if (m != null) { var v = Size(m); lp.SetMargins(v, v, v, v); }
			lp.LayoutGravity = Attr(element, "layout_gravity");
			return lp;
		}
		static int Size(string value)
		{
			switch (value)
			{
				// A missing size gives wrap_content, where Android throws.
				case null: case "wrap_content": return ViewGroup.LayoutParams.WrapContent;
				case "match_parent": case "fill_parent": return ViewGroup.LayoutParams.MatchParent;
			}
			var digits = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
			if (!float.TryParse(digits, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var n)) return ViewGroup.LayoutParams.WrapContent;
			// Every unit but px is scaled by Density, so sp, pt, in and mm count as dp; at density
			// 3, 16sp gives 48.
			return value.EndsWith("px") ? (int)n : (int)(n * AppState.Metrics.Density);
		}

		/// <summary>Layout element name to view class: Android.Widget/Views/Webkit short names, else a full type name (any case) in any loaded assembly.</summary>
		internal static Type FindType(string name) => name == null ? null : types.GetOrAdd(name, n =>
		{
			var candidates = n.Contains('.') ? new[] { n } : new[] { "Android.Widget." + n, "Android.Views." + n, "Android.Webkit." + n };
			foreach (var c in candidates)
			{
				var own = typeof(View).Assembly.GetType(c, false, true);
				if (own != null) return own;
			}
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm.IsDynamic) continue;
				Type t = null;
				foreach (var c in candidates) t ??= asm.GetType(c, false, true);
				if (t != null) return t;
			}
			return null;
		});
	}

	public class InflateException : Java.Lang.RuntimeException
	{
		public InflateException(string message) : base(message) { }
		public InflateException(string message, Exception inner) : base(message, inner) { }
	}
}
