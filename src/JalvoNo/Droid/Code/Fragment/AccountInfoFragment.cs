/*
 * Shows the user's money history one month at a time, with a pager of twelve month titles over a
 * list of transactions read from the local SQLite database. SetMon builds the titles and fills
 * lstTime in the same order, so a page index maps straight to a month. DataChange loads that
 * month's rows into lstMoney, toggles the empty view and passes the rows to SetDataListView.
 * GetMoney refreshes master data in the background, shows the balance and reloads the month held
 * in current.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid.Code.Adapter;

namespace JalvoNo.Droid.Code.Fragment
{
	public class AccountInfoFragment : Android.App.Fragment, ViewPager.IOnPageChangeListener
	{
		private MainActivity myActivity;
		private View _rootView;
		private List<BeanMoneyHistory> lstMoney;
		private LinearLayout empty;
		private ListView lstAccountInfo;
		private DateTime temp = DateTime.Now;
		private DateTime current = DateTime.Now;
		private List<DateTime> lstTime;
		private LayoutInflater _inflater;
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			try
			{
				_inflater = inflater;

				// lstTime is filled here, before any page change can fire OnPageSelected, which
				// reads it by index.
				List<string> titles = SetMon(ref lstTime);
				myActivity = (MainActivity)this.Activity;
				_rootView = inflater.Inflate(Resource.Layout.tab_account_info, null);

				ImageView imgBackSer = _rootView.FindViewById<ImageView>(Resource.Id.imgBackSer);
				ImageView imgAccDes = _rootView.FindViewById<ImageView>(Resource.Id.imgAccDes);
				ImageView imgBefore = _rootView.FindViewById<ImageView>(Resource.Id.imgBefore);
				ImageView imgNext = _rootView.FindViewById<ImageView>(Resource.Id.imgNext);
                ViewPager pagerDateCalendaA = _rootView.FindViewById<ViewPager>(Resource.Id.pagerDateCalendaA);

				imgAccDes.Click += ImgAccDes_Click;    
                empty = _rootView.FindViewById<LinearLayout>(Resource.Id.empty);



                var adapter = new AccountTitleAdapter(_rootView.Context, myActivity.SupportFragmentManager, titles);
                pagerDateCalendaA.Adapter = adapter;

                // Index 11 is the last of the twelve pages that SetMon builds, which is the
                // current month.
                pagerDateCalendaA.CurrentItem = 11;
                pagerDateCalendaA.AddOnPageChangeListener(this);

                TextView lblTotalBanlance = _rootView.FindViewById<TextView>(Resource.Id.lblTotalBanlance);

                lstAccountInfo = _rootView.FindViewById<ListView>(Resource.Id.lstAccountInfo);

                Button btnRegNext = _rootView.FindViewById<Button>(Resource.Id.btnRegNext);
                imgBackSer.Click += ImgBackSer_Click;
                // The activity itself receives touch events on the root view.
                _rootView.SetOnTouchListener(myActivity);

				CmmDroidFunction.SetTitleToView(_rootView);

				DataChange(DateTime.Now);

				imgNext.Click += (s, v) =>
				{
					ChangeView(1, pagerDateCalendaA);
				};
				imgBefore.Click += (s, v) =>
				{
					ChangeView(0, pagerDateCalendaA);
				};

				btnRegNext.Click += BtnRegNext_Click;
				GetMoney(lblTotalBanlance);
				DataChange(DateTime.Now);
				return _rootView;
			}
			catch (Exception ex)
			{
				CmmFunction.logErr(ex, "view ProfileWorker", "");
			}
			return null;
		}

		/// <summary>
		/// Drops the references to the activity, the root view and the loaded rows when the view is
		/// torn down.
		/// </summary>
		public override void OnDestroyView()
		{
			lstMoney = null;
			myActivity = null;
			_rootView = null;
			base.OnDestroyView();
		}

		private View CustomeTextView(object postion)
		{
			TextView tv = new TextView(Context);
			tv.SetTextColor(Color.Black);
			tv.Gravity = GravityFlags.Center;
			tv.Text = "asdasd";
			return tv;
		}

        /// <summary>
        /// A v of 1 moves one page forward and a v of 0 moves one page back. Moves are clamped to
        /// pages 0–11, so pressing next on page 11 does nothing; any other v is ignored.
        /// </summary>
        private void ChangeView(int v,ViewPager view)
        {
			if (v == 1)
			{
				if(view.CurrentItem < 11)
				{
					view.SetCurrentItem(view.CurrentItem + 1, true);
				}
			}
			else if (v == 0)
			{
				if (view.CurrentItem > 0)
				{
					view.SetCurrentItem(view.CurrentItem - 1, true);
				}
			}
		}

		/// <summary>
		/// Walks forward from the date one year ago, so the first entry is eleven months back and
		/// the twelfth is the current month. For example, if the current month is March, entries
		/// run from April of the previous year to this March. Each title reads as the month name, a
		/// slash, then the year.
		/// </summary>
		private List<string> SetMon(ref List<DateTime> lstGet)
		{
			List<string> lst = new List<string>();
			lstGet = new List<DateTime>();
			DateTime temp = DateTime.Now.AddYears(-1);
			for(int a = 1;a<=12;a++)
            {
				DateTime key = temp.AddMonths(a);
				string result = key.ToString("MMMM") + "/" + key.Year;
				lst.Add(result);
				lstGet.Add(key);
			}
			return lst;
		}
		private void ImgAccDes_Click(object sender, EventArgs e)
		{
			try
			{
				// Shows a one-button informational popup about the account. Its button calls
				// OnClick, which closes the popup.
				View popupMessageView = CmmDroidFunction.GetPopup1ButtonImage(_inflater, "", "Tài khoản Alnefen được sử dụng để thanh toán chi phí cho các dịch vụ mà bạn đã sử dụng.\n\nBạn có thể nạp tiền vào tài khoản Alnefen thông qua internet banking hoặc các phương thức nạp trực tuyến.", CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""),
					new Action<View, Dialog>(OnClick),
						_rootView.Context, Resources.DisplayMetrics);
			}
			catch (Exception ex)
			{
			}
		}

		private void BtnRegNext_Click(object sender, EventArgs e)
		{
			Android.Widget.Button btn = sender as Android.Widget.Button;
			// The button stays disabled while the browser intent starts and is re-enabled in
			// finally, even if StartActivity throws.
			btn.Enabled = false;
			try
			{
				// Opens the bank-charge page under the configured domain in whatever app handles
				// ACTION_VIEW for that URI.
				var uri = Android.Net.Uri.Parse(CmmVariable.sysConfig.Domain + "/introl/bankcharge");
				Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
				StartActivity(intent);
			}
			catch (Exception ex)
			{
				CmmFunction.logErr(ex, "BtnRegNext_Click", "");
				Toast.MakeText(btn.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), ToastLength.Short).Show();
			}
		    finally
			{
				btn.Enabled = true;
			}
		}
        //RUN ON UI THREAD
		private void DismissPopup(View v, Dialog dig)
		{
			if (dig != null)
			{
				dig.Dismiss();
				dig.Dispose();
				ViewGroup parent = (ViewGroup)v.Parent;
				if (parent != null)
				{
					parent.RemoveView(v);
				}
			}
		}
		private void SetData(TextView lbl, DateTime dt)
        {
            lbl.Text = dt.ToString("MMMM") + "/" + dt.Year;
        }
		private void ChangeDate(int status,TextView lbl)
		{
			if (status == 1)
			{
				temp = temp.AddMonths(1);
			}
			else
			{ 
				temp = temp.AddMonths(-1);
			}
			DataChange(temp);

			SetData(lbl, temp);
		}

        /// <summary>
        /// Only the adapter is built off the UI thread. After the await, execution resumes on the
        /// UI thread, where the ListView gets its new adapter. Any exception is swallowed and the
        /// list is left as it was.
        /// </summary>
        private async void SetDataListView()
		{
			try
			{
				AccountAdapter adapter = null;

				await Task.Run(() => {
					adapter = new AccountAdapter(_rootView.Context, lstMoney);;
				});
				if (adapter != null)
				{
					adapter.NotifyDataSetChanged();
					lstAccountInfo.Adapter = adapter;

				} 
			}
			catch(Exception ex)
			{ 
			}
		
		}
        private async void GetMoney(TextView lblTotalBanlance)
        { 
        	try
        	{
        		// The processing dialog is hidden in finally, whether the background work finishes
        		// or throws.
        		CmmDroidFunction.showProcessingDialog("please wait ...", this.Activity, true);
        
        		string obj = null;
        		MainActivity activity = myActivity;
        
        		await Task.Delay(500);
        		ProviderUser pro = new ProviderUser();
        		ProviderBase pr = new ProviderBase();
        		await Task.Run(() => {
        			// Refreshes the action categories and the money history. DataChange joins
        			// these two tables, so both must be current before the list is reloaded.
        			pr.UpdateMasterData<BeanActionCategory>(null, true, 1000, false, false);
        			pr.UpdateMasterData<BeanMoneyHistory>(null, true, 1000, false, false);
        			obj = pro.getMoneyOfUser();
        			if (!string.IsNullOrEmpty(obj))
        			{
        				// getMoneyOfUser returns comma-separated values, and only the first is
        				// used, as the balance. A value of "125000,..." is parsed as the Int64
        				// 125000 and then formatted. An empty first value shows "0".
        				string[] stringJsons = obj.Split(',');
        				if (stringJsons.Length > 0)
        				{
        				    activity.RunOnUiThread(() =>
        					{
        						// Reloads the month the user has selected, not today's month, so a
        						// page chosen while loading is kept.
        						DataChange(current);
        						if (!string.IsNullOrEmpty(stringJsons[0]))
        						{
        							lblTotalBanlance.Text = CmmFunction.formatNumberInt(Convert.ToInt64(stringJsons[0]));
        						}
        						else
        						{
        							lblTotalBanlance.Text = "0";
        						}
        
        					});
        				}
        				else
        				{
        					activity.RunOnUiThread(() =>
        					{
        						lblTotalBanlance.Text ="0";
        					});
        				}
        			}
        			else
        			{		
        				activity.RunOnUiThread(() =>
        				{
        					lblTotalBanlance.Text ="0";
        				});
						
						CmmDroidFunction.showDialog(activity, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
						
        			}
        		});
        	}
        	finally
        	{
        		CmmDroidFunction.hideProcessingDialog();
        	}
        
        	
        }

		private void OnClick(View v, Dialog dig2)
		{
			DismissPopup(v, dig2);
	   	}

        private void ImgBackSer_Click(object sender, EventArgs e)
        {

			try
			{
				// Asks the activity to navigate back.
				myActivity.RunOnUiThread(() =>
				{
					myActivity.BackFragment(null);
				});
			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// position indexes lstTime directly, since both lists come from the same loop in SetMon.
		/// </summary>
		public void OnPageSelected(int position)
		{
			if(lstTime != null && lstTime.Count > 0)
			{
				current = lstTime[position];
				DataChange(current);
			}
		}

		public void OnPageScrollStateChanged(int state)
		{

		}
		//RUN ON UI THREAD
		private void DataChange(DateTime key)
		{
			// Opens and disposes a new connection on each call. The finally block closes it even
			// if the query throws.
			SQLite.SQLiteConnection db = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
			var query = @"SELECT mh.TransactionId as TransactionId, ac.Title as ActionCategoryTitle, mh.Amount as Amount, mh.Created as Created, mh.Notes as Notes  
                    FROM BeanMoneyHistory mh INNER JOIN BeanActionCategory ac On mh.ActionCategoryId = ac.ID Where mh.UserId = ? 
                    AND mh.Created >= ? AND mh.Created < ? Order By mh.Created DESC ";

			// Normalises the key to the first of its month. The query then covers [first of month,
			// first of next month), so a key mid-month still returns the whole month, newest rows
			// first. Because of the inner join, history rows without a matching category do not
			// appear.
			DateTime temp = new DateTime(key.Year, key.Month, 1);
			try
			{
				lstMoney = db.Query<BeanMoneyHistory>(query, CmmVariable.sysConfig.UserId, temp.Date,
					temp.AddMonths(1).Date);
			}
			finally
			{
				db.Dispose();
			}
			
			

			// The empty placeholder becomes visible only when the month has no rows.
			if (lstMoney.Count > 0)
			{
				empty.Visibility = ViewStates.Invisible;
			}
			else
			{
				empty.Visibility = ViewStates.Visible;
			}

		    SetDataListView();
		}

		public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
		{
		}
	}
}
