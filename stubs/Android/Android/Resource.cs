// Stand-in of the framework resource ids (Mono.Android Android.Resource) and Android.Manifest.
namespace Android
{
	public sealed partial class Resource
	{
		/// <summary>
		/// Only a few ids are defined here, unlike Mono.Android's Android.Resource.Id, which
		/// defines many more.
		/// </summary>
		public sealed class Id
		{
			public const int Content = 0x01020002, List = 0x0102000a, Empty = 0x01020004, Text1 = 0x01020014, Text2 = 0x01020015, Home = 0x0102002c;
		}
		public sealed class Layout
		{
			public const int SimpleListItem1 = 0x01090003, SimpleListItem2 = 0x01090004, SimpleSpinnerItem = 0x01090008,
				SimpleSpinnerDropDownItem = 0x01090009, SimpleDropDownItem1Line = 0x0109000a, SelectDialogItem = 0x01090011;
		}
	}

	public sealed class Manifest
	{
		public sealed class Permission
		{
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION", AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION",
				Camera = "android.permission.CAMERA", ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE",
				WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE", Internet = "android.permission.INTERNET", CallPhone = "android.permission.CALL_PHONE";
		}
	}
}
