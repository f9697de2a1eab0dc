// Stand-in of Android.Text.Method (Mono.Android): text transformations (password dots).
namespace Android.Text.Method
{
	/// <summary>
	/// Marker types only; Android's versions implement GetTransformation.
	/// </summary>
	public interface ITransformationMethod : Android.Runtime.IJavaObject { }
	public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
	{
		public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
	}
	public class HideReturnsTransformationMethod : Java.Lang.Object, ITransformationMethod
	{
		public static HideReturnsTransformationMethod Instance { get; } = new HideReturnsTransformationMethod();
	}
}
