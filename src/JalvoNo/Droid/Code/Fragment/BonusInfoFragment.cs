/*
 * Inflates the bonus information tab and applies localised titles through
 * CmmDroidFunction.SetTitleToView. If anything throws, the error is logged under the tag
 * BonusInfoFragment and null is returned instead of a view.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Alnefen.Droid.Code.Class;

namespace JalvoNo.Droid.Code.Fragment
{
	public class BonusInfoFragment : Android.App.Fragment
	{
		private MainActivity myActivity;
		private View _rootView;
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		} 

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			try
			{
				// The cast throws if the host is not a MainActivity. The catch below logs that
				// case.
				myActivity = (MainActivity)this.Activity; 
				_rootView = inflater.Inflate(Resource.Layout.tab_bonus_info, null);
				EditText someEditText = _rootView.FindViewById<EditText>(Resource.Id.sdasd);
				CmmDroidFunction.SetTitleToView(_rootView);
				return _rootView;
			}
			catch(Exception ex)
			{ 
				Android.Util.Log.Error("BonusInfoFragment", ex.ToString());
			}
			return null;
		}

	}
}
