// Stand-in of Support v4 NotificationCompat (Xamarin.Android.Support.v4): builds the notifications the phone host lists.
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Android.Support.V4.App
{
	public class NotificationCompat : Java.Lang.Object
	{
		public const int PriorityMax = 2, PriorityHigh = 1, PriorityDefault = 0, VisibilityPublic = 1, DefaultAll = -1, DefaultSound = 1;
		public abstract class Style : Java.Lang.Object { }
		public class BigTextStyle : Style
		{
			internal string Text, Title;
			public BigTextStyle() { }
			public BigTextStyle BigText(string text) { Text = text; return this; }
			public BigTextStyle SetBigContentTitle(string title) { Title = title; return this; }
			public BigTextStyle SetSummaryText(string text) => this;
		}
		public class Builder : Java.Lang.Object
		{
			readonly Notification n = new Notification();
			Style style;
			public Builder(Context context) { }
			public Builder(Context context, string channelId) { }
			public Builder SetContentTitle(string title) { n.Title = title; return this; }
			public Builder SetContentText(string text) { n.Text = text; return this; }
			public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
			public Builder SetAutoCancel(bool autoCancel) { n.Flags = autoCancel ? n.Flags | NotificationFlags.AutoCancel : n.Flags & ~NotificationFlags.AutoCancel; return this; }
			public Builder SetSmallIcon(int icon) => this;
			public Builder SetLargeIcon(Bitmap icon) => this;
			public Builder SetSortKey(string sortKey) => this;
			public Builder SetSound(Android.Net.Uri sound) => this;
			public Builder SetVibrate(long[] pattern) => this;
			public Builder SetPriority(int priority) => this;
			public Builder SetVisibility(int visibility) => this;
			public Builder SetLights(int argb, int onMs, int offMs) => this;
			public Builder SetDefaults(int defaults) => this;
			public Builder SetColor(int argb) => this;
			public Builder SetWhen(long when) => this;
			public Builder SetTicker(string ticker) => this;
			public Builder SetStyle(Style s) { style = s; return this; }
			public Notification Build()
			{
				// The big text and its title overwrite the plain text and title; Android keeps
				// both and shows the big style only when the notification is expanded.
				if (style is BigTextStyle b) { if (b.Text != null) n.Text = b.Text; if (b.Title != null) n.Title = b.Title; }
				return n;
			}
		}
	}
}
