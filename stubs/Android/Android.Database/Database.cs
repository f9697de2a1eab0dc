// Stand-in of Android.Database (Mono.Android): cursors over the phone host's media answers, data set observers.
namespace Android.Database
{
	public interface ICursor : Android.Runtime.IJavaObject
	{
		int Count { get; }
		int Position { get; }
		bool MoveToFirst();
		bool MoveToNext();
		int GetColumnIndex(string columnName);
		int GetColumnIndexOrThrow(string columnName);
		string GetString(int columnIndex);
		void Close();
	}
	public class CursorIndexOutOfBoundsException : Java.Lang.RuntimeException { public CursorIndexOutOfBoundsException(string m) : base(m) { } }

	public abstract class DataSetObserver : Java.Lang.Object
	{
		public virtual void OnChanged() { }
		public virtual void OnInvalidated() { }
	}
}
