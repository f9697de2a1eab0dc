// Stand-in of Android.Content.ContentResolver / CursorLoader (Mono.Android): media queries answered from the files the phone host handed in.
using System.Collections.Generic;
using System.Linq;
using Android.Database;
using Android.Host;

namespace Android.Content
{
	public class ContentResolver : Java.Lang.Object
	{
		internal ContentResolver() { }
		/// <summary>One row per picked media file that matches: "_data" is its path, "_id" its id.</summary>
		public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			var rows = AppState.MediaFiles(uri?.ToString(), selection, selectionArgs);
			var columns = projection ?? new[] { "_id", "_data" };
			// The sort order is ignored in this stub. Rows keep the order the host gives, and a
			// requested column other than "_id" or "_data" reads as null.
			return new ListCursor(columns, rows.Select(r => columns.Select(c => c == "_data" ? r.Value : c == "_id" ? r.Key : null).ToArray()).ToList());
		}
		public System.IO.Stream OpenInputStream(Android.Net.Uri uri) => System.IO.File.OpenRead(AppState.MediaPath(uri.ToString()));
	}

	public class CursorLoader : Java.Lang.Object
	{
		readonly Context context;
		readonly Android.Net.Uri uri;
		readonly string[] projection, selectionArgs;
		readonly string selection, sortOrder;
		public CursorLoader(Context context, Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			this.context = context; this.uri = uri; this.projection = projection; this.selection = selection; this.selectionArgs = selectionArgs; this.sortOrder = sortOrder;
		}
		public Java.Lang.Object LoadInBackground() => (Java.Lang.Object)context.ContentResolver.Query(uri, projection, selection, selectionArgs, sortOrder);
	}

	internal sealed class ListCursor : Java.Lang.Object, ICursor
	{
		readonly string[] columns;
		readonly List<string[]> rows;
		int position = -1;
		public ListCursor(string[] columns, List<string[]> rows) { this.columns = columns; this.rows = rows; }
		public int Count => rows.Count;
		public int Position => position;
		public bool MoveToFirst() { position = 0; return rows.Count > 0; }
		/// <summary>
		/// The position keeps growing past the row count in this stub, whereas Android stops it at
		/// the count.
		/// </summary>
		public bool MoveToNext() { position++; return position < rows.Count; }
		public int GetColumnIndex(string columnName) => System.Array.IndexOf(columns, columnName);
		public int GetColumnIndexOrThrow(string columnName)
		{
			var i = GetColumnIndex(columnName);
			return i >= 0 ? i : throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist");
		}
		public string GetString(int columnIndex)
		{
			if (position < 0 || position >= rows.Count) throw new CursorIndexOutOfBoundsException($"Index {position} requested, with a size of {rows.Count}");
			return rows[position][columnIndex];
		}
		public void Close() { }
	}
}
