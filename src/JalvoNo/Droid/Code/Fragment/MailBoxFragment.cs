/*
 * Lists the current user's mailbox entries from the local SQLite database. setContent chooses
 * which categories are shown, and loadData runs while the view is created. Tapping an entry marks
 * it read, saves that in the background, and opens either a VoucherFragment for a gift that has a
 * voucher or a MailBoxDetailFragment otherwise. The scroll listener is registered, but both of its
 * methods are empty.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using JalvoNo.Droid.Code.Adapter;
using Alnefen.Droid.Code.Class;
using SQLite;
using static Android.Widget.AbsListView;

namespace JalvoNo.Droid.Code.Fragment
{
    public class MailBoxFragment : global::Android.App.Fragment, IOnScrollListener
    {
        private MainActivity myActivity;
        private View _rootView;
        private LayoutInflater _inflater;
        private RelativeLayout pgrLoadItemsMailBoxListViews;
        private ListView lstMailBox;
        private TextView lbMailBoxNoResult;
        private MailBoxAdapter _adapter;
        /// <summary>
        /// Set by setContent; true limits the list to CategoryId 2.
        /// </summary>
        private bool isGift = false;

        /// <summary>
        /// Holds the same rows as the adapter, so a clicked position indexes this list directly.
        /// </summary>
        List<BeanMailbox> _lstMail = new List<BeanMailbox>();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                _inflater = inflater;
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.mailbox_layout, null);

                ImageView imgBackMailBox = _rootView.FindViewById<ImageView>(Resource.Id.imgBackMailBox);
                imgBackMailBox.Click += LbMailBoxBack_Click;

                lstMailBox = _rootView.FindViewById<ListView>(Resource.Id.lstMailBox);
                lstMailBox.SetOnScrollListener(this);

                lbMailBoxNoResult = _rootView.FindViewById<TextView>(Resource.Id.lbMailBoxNoResult);

                pgrLoadItemsMailBoxListViews = (RelativeLayout)_rootView.FindViewById(Resource.Id.pgrLoadItemsMailBoxListViews);


                // Runs during view creation, so setContent must be called before the fragment is
                // shown.
                loadData();

                lstMailBox.ItemClick += LstMailBox_ItemClick;
                return _rootView;
            }
            catch (Exception ex)
            {
                global::Android.Util.Log.Error("MailBoxFragment", ex.ToString());
            }
            return null;
        }

        public override void OnDestroyView()
        {
            myActivity = null;
            _rootView = null;
            base.OnDestroyView();
        }

        /// <summary>
        /// Only changes which rows are loaded next time; it does not refresh a list that is already
        /// shown.
        /// </summary>
        public void setContent(bool _isGift)
        {
            isGift = _isGift;
        }

        private void loadData()
        {
            using (SQLiteConnection db = new SQLiteConnection(CmmVariable.M_DataPath))
            {

            string sql = string.Empty;
            // Both queries bind ToId to the current sysConfig.UserId and put the newest entries
            // first. Gift mode keeps CategoryId 2; otherwise CategoryId 6 is included as well.
            if (isGift)
            {
                sql = @"SELECT * FROM BeanMailbox WHERE ToId = ? AND CategoryId = 2 ORDER BY Created DESC";
            }
            else
            {
                sql = @"SELECT * FROM BeanMailbox WHERE ToId = ? AND (CategoryId = 2 OR CategoryId = 6) ORDER BY Created DESC";
            }

            _lstMail = db.Query<BeanMailbox>(sql, CmmVariable.sysConfig.UserId);
            }

            // With no rows, no adapter is set, so the list stays empty.
            if (_lstMail.Count > 0)
            {
                _adapter = new MailBoxAdapter(_rootView.Context, _lstMail);

                lstMailBox.Adapter = _adapter;
                _adapter.NotifyDataSetChanged();
            }
        }

        private void LstMailBox_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                if (_lstMail != null && _lstMail.Count > 0)
                {
                    BeanMailbox mail = _lstMail[e.Position];
                    // The flag is set on the in-memory item first. SetMailIsReaded then runs on
                    // the thread pool and is not awaited, so navigation continues without waiting
                    // for it.
                    mail.FlgRead = true;
                    Task.Run(() => new ProviderMailbox().SetMailIsReaded(mail));
                    // VoucherId is nullable and is read only when present. Example: category 2
                    // with VoucherId 15 opens VoucherFragment("15", Gift); category 6, or category
                    // 2 without a voucher, opens the detail view.
                    if (mail.CategoryId == 2 && mail.VoucherId != null)
                    {
                        VoucherFragment fragment = new VoucherFragment(mail.VoucherId.Value.ToString(), (int)Enum.VoucherType.Gift);
                        myActivity.ShowFragment(FragmentManager, fragment, "Voucher");
                    }
                    else
                    {
                        MailBoxDetailFragment fragment = new MailBoxDetailFragment(mail);
                        myActivity.ShowFragment(FragmentManager, fragment, "mailBoxDetail");
                    }

                }
            }
            catch (Exception ex)
            {
                global::Android.Util.Log.Error("MailBoxFragment", ex.ToString());
                // Any failure while opening an item is logged and then shown to the user as a
                // generic error dialog.
                CmmDroidFunction.showDialog(Activity, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }

        }

        private void LbMailBoxBack_Click(object sender, EventArgs e)
        {
            // Going back is posted to the UI thread through the activity.
            myActivity.RunOnUiThread(() =>
            {
                myActivity.BackFragment(null);
            });
        }

        /// <summary>
        /// Empty implementation required by IOnScrollListener; scrolling triggers no extra loading.
        /// </summary>
        public void OnScroll(AbsListView view, int firstVisibleItem,
            int visibleItemCount, int totalItemCount)
        {

        }

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {

        }

    }
}
