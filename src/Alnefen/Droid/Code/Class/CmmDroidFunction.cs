/*
 * Gathers static Android helpers used across screens: localizing view text by walking a view tree,
 * sizing a ListView to fit its rows, showing and hiding two shared progress dialogs, building
 * popup views wired to callbacks, setting the app locale, and two lookups in the local SQLite
 * database. The progress dialogs live in static fields, so each show call first dismisses the
 * instance held there, and each hide call acts on whatever instance was last shown. The database
 * helpers open a fresh connection on CmmVariable.M_DataPath per call and dispose it before
 * returning.
 */
namespace Alnefen.Droid.Code.Class
{
    using System;
    using System.IO;
    using System.Linq;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using Alnefen.Class;
    using JalvoNo.Droid.Code.Class;
    using Alnefen.Bean;
    using SQLite;
    using System.Linq.Expressions;
    using System.Reflection;
    using static Android.Graphics.Bitmap;
    using static Android.Graphics.Paint;
    using JalvoNo.Droid;
    using Android.Graphics.Drawables;

    public class CmmDroidFunction
    {
        /// <summary>
        /// Recursively replaces the text of tagged views with a localized title: containers of the
        /// six listed types are walked child by child, and any other view with a non-null Tag gets
        /// its Hint or Text rewritten through CmmFunction.getTitle, passing the Tag and the current
        /// text.
        /// </summary>
        public static void SetTitleToView(View vi)
        {
            var text = "";
            // The checks compare exact runtime types, so a subclass of LinearLayout or any
            // ViewGroup not listed here is treated as a leaf and its children are never visited.
            if (vi.GetType() == typeof(LinearLayout))
            {
                var vg = (LinearLayout)vi;
                // Children are visited in index order; a nested container recurses before its
                // later siblings are handled.
                for (int j = 0; j < vg.ChildCount; j++)
                {
                    SetTitleToView(vg.GetChildAt(j));
                }
            }
            else if (vi.GetType() == typeof(RelativeLayout))
            {
                var vg = (RelativeLayout)vi;
                for (int j = 0; j < vg.ChildCount; j++)
                {
                    SetTitleToView(vg.GetChildAt(j));
                }
            }
            else if (vi.GetType() == typeof(FrameLayout))
            {
                var vg = (FrameLayout)vi;
                for (int j = 0; j < vg.ChildCount; j++)
                {
                    SetTitleToView(vg.GetChildAt(j));
                }
            }
            else if (vi.GetType() == typeof(RadioGroup))
            {
                var vg = (RadioGroup)vi;
                for (int j = 0; j < vg.ChildCount; j++)
                {
                    SetTitleToView(vg.GetChildAt(j));
                }
            }
            else if (vi.GetType() == typeof(ScrollView))
            {
                var vg = (ScrollView)vi;
                for (int j = 0; j < vg.ChildCount; j++)
                {
                    SetTitleToView(vg.GetChildAt(j));
                }
            }
            else if (vi.GetType() == typeof(Android.Support.V4.Widget.SwipeRefreshLayout))
            {
                var vg = (Android.Support.V4.Widget.SwipeRefreshLayout)vi;
                for (int j = 0; j < vg.ChildCount; j++)
                {
                    SetTitleToView(vg.GetChildAt(j));
                }
            }
            else
            {
                // Views without a Tag keep their text unchanged.
                if (vi.Tag != null)
                {
                    PropertyInfo p;
                    // The test is on the type name, so any class whose full name contains
                    // "EditText", such as AppCompatEditText, has its hint localized rather than
                    // its text.
                    if (vi.GetType().ToString().Contains("EditText"))
                    {
                        p = vi.GetType().GetProperty("Hint");
                    }
                    else
                    {
                        p = vi.GetType().GetProperty("Text");
                    }
                    // Reflection finds no property of that name on some views; p is null then and
                    // the view is skipped.
                    if (p != null)
                    {
                        var viewText = "";
                        var t = CmmFunction.getPropertyValue(vi, p);
                        // A null text value becomes an empty string before being passed to
                        // getTitle.
                        viewText = t == null ? "" : t.ToString();
                        var title = CmmFunction.getTitle(vi.Tag.ToString(), viewText);
                        CmmFunction.SetPropertyValue(vi, p, title);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the ListView's height so all rows show without scrolling, taking every row to be as
        /// tall as the first: with 4 rows of 100 px and a 2 px divider, the height is 4*100 + 2*3 =
        /// 406 px, plus the top list padding, the bottom padding and heightPlus.
        /// </summary>
        public static void setListViewHeightAuto(ListView listView, int heightPlus = 0)
        {
            IListAdapter listAdapter = listView.Adapter;
            // No adapter or no rows leaves the layout unchanged.
            if (listAdapter == null || listAdapter.Count == 0)
            {
                return;
            }
            int widthMeasureSpec =
            View.MeasureSpec.MakeMeasureSpec(listView.Width, MeasureSpecMode.Unspecified);
            // Only row 0 is inflated and measured, so the result fits lists whose rows share one
            // height.
            View mView = listAdapter.GetView(0, null, listView);
            mView.LayoutParameters = new ViewGroup.LayoutParams(widthMeasureSpec, ViewGroup.LayoutParams.WrapContent);
            // A height spec of 0 is unspecified mode with size 0, so the row reports its natural
            // height.
            mView.Measure(widthMeasureSpec, 0);
            int itemHeight = mView.MeasuredHeight;
            ViewGroup.LayoutParams lp = listView.LayoutParameters;
            // Dividers only sit between rows, hence Count - 1 of them.
            lp.Height = (listAdapter.Count * itemHeight) + (listView.DividerHeight * (listAdapter.Count - 1)) + listView.ListPaddingTop + listView.PaddingBottom + heightPlus;
            listView.LayoutParameters = lp;
            listView.RequestLayout();
        }

        /// <summary>
        /// Shared by showProcessingDialog and hideProcessingDialog; holds the last standard spinner
        /// shown, from whichever activity.
        /// </summary>
        public static ProgressDialog _progressing;
        /// <summary>
        /// Holds the last GIF dialog shown by showProcessingDialogGif; hideCustomProcessingDialog
        /// dismisses it.
        /// </summary>
        public static CustomProgressDialog cuspro;

        private static ProgressBar _progressingbar;
        /// <summary>
        /// Dismisses the current GIF dialog if one exists; the field keeps its reference, and any
        /// exception from Dismiss is written to the console instead of propagating.
        /// </summary>
        public static void hideCustomProcessingDialog()
        {
            try
            {
                if (cuspro != null)
                {
                    cuspro.Dismiss();
                }
            }
            catch (Exception ex)
            {
                System.Console.Write("ERR cmmDroidFunction - hideProcessingDiload: " + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as hideCustomProcessingDialog, applied to the standard spinner in
        /// _progressing.
        /// </summary>
        public static void hideProcessingDialog()
        {
            try
            {
                if (_progressing != null)
                {
                    _progressing.Dismiss();
                }
            }
            catch (Exception ex)
            {
                System.Console.Write("ERR cmmDroidFunction - hideProcessingDiload: " + ex.Message);
            }
        }

        /// <summary>
        /// True when the managed wrapper still has a Java peer; a disposed wrapper reports Handle
        /// as IntPtr.Zero.
        /// </summary>
        public static bool HasPeerConnection(Java.Lang.Object jObj)
        {
            return jObj != null && jObj.Handle != IntPtr.Zero;
        }

        /// <summary>
        /// Overload for interface-typed references, with the same test.
        /// </summary>
        public static bool HasPeerConnection(IJavaObject jObj)
        {
            return jObj != null && jObj.Handle != IntPtr.Zero;
        }

        /// <summary>
        /// Replaces any spinner left in _progressing with a new indeterminate one on act, showing
        /// the localized MESS_PLEASE_WAIT title; flgCancelAble decides whether Back dismisses it.
        /// </summary>
        public static void showProcessingDialog(string mess, Activity act, bool flgCancelAble = true)
        {
            try
            {
                // Dismissing first keeps only one spinner open, since the field can hold just one
                // reference.
                hideProcessingDialog();
                _progressing = new ProgressDialog(act);
                _progressing.Indeterminate = true;
                _progressing.SetProgressStyle(ProgressDialogStyle.Spinner);
                _progressing.SetMessage(CmmFunction.getTitle("MESS_PLEASE_WAIT"));
                _progressing.SetCancelable(flgCancelAble);
                _progressing.Show();
            }
            catch (Exception ex)
            {
                System.Console.Write("ERR cmmDroidFunction - showProcessingDialog: " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the rest of a stream into a byte array in chunks of up to 16384 bytes until Read
        /// returns 0; a 40000-byte stream read in full chunks takes reads of 16384, 16384 and 7232.
        /// A null stream yields null, and the stream is not disposed here, so the caller still owns
        /// it.
        /// </summary>
        public static byte[] streamToBytes(Stream iss)
        {
            byte[] buffer = new byte[16384];
            if (iss != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    int read;

                    while ((read = iss.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, read);
                    }

                    return ms.ToArray();
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Dismisses the previous GIF dialog, then shows a new indeterminate CustomProgressDialog
        /// built from the mInflater context and the steam stream; failures are written to the
        /// console.
        /// </summary>
        public static void showProcessingDialogGif(string mess, Activity act, bool flgCancelAble = true, Context mInflater = null, Stream steam = null)
        {
            try
            {
                hideCustomProcessingDialog();
                cuspro = new CustomProgressDialog(mInflater, steam);
                cuspro.Indeterminate = true;
                cuspro.SetCancelable(flgCancelAble);
                cuspro.Show();
            }
            catch (Exception ex)
            {
                System.Console.Write("ERR cmmDroidFunction - showProcessingDialog: " + ex.Message);
            }
        }

        /// <summary>
        /// Shows an alert with a title, message and one negative button; returns the shown dialog,
        /// or null if building or showing it failed.
        /// </summary>
        public static AlertDialog showDialog(Context context, string mess, string title = "")
        {
            try
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(context);
                builder.SetTitle(title);
                builder.SetMessage(mess);
                // A null click handler leaves only the default behaviour of that button, which is
                // to close the dialog.
                builder.SetNegativeButton("Đóng", (EventHandler<DialogClickEventArgs>)null);
                return builder.Show();
            }
            catch (Exception ex)
            {
                System.Console.Write("ERR cmmDroidFunction - showDialog: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Returns the last space-separated word, so "First Middle Last" gives "Last"; null or
        /// empty input gives "", and a trailing space also gives "" because Split keeps the empty
        /// last element.
        /// </summary>
        public static string GetLastName(string fullName)
        {
            if (!string.IsNullOrEmpty(fullName))
            {
                string[] parts = fullName.Split(' ');
                if (parts.Length > -1)
                {
                    return parts[parts.Length - 1];
                }
            }
            return "";
        }

        /// <summary>
        /// Sets the JVM default locale and updates the application context's resources; with no
        /// language it uses vi-VN. Views already inflated keep their strings until they are
        /// recreated.
        /// </summary>
        public static void SetLocale(string language = "")
        {
            var locale = string.IsNullOrEmpty(language) ? new Java.Util.Locale("vi", "VN") : new Java.Util.Locale(language);
            Java.Util.Locale.Default = locale;
            var config = new Android.Content.Res.Configuration();
            config.Locale = locale;
            var context = Android.App.Application.Context;
            context.Resources.UpdateConfiguration(config, context.Resources.DisplayMetrics);
        }

        /// <summary>
        /// True only when the external storage state equals MediaMounted; a read-only mount reports
        /// a different state and returns false.
        /// </summary>
        public static Boolean checkSDCard()
        {
            var state = Android.OS.Environment.ExternalStorageState;
            if (Android.OS.Environment.MediaMounted.Equals(state))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Inflates the one-button layout, fills title, content and button text, and shows it at
        /// once in a centred, untitled dialog that ignores outside touches but still closes on
        /// Back. The click hands both the view and the dialog to btnClick, which has to dismiss it
        /// itself. Returns the view, or null on any failure.
        /// </summary>
        public static View GetPopup1Button(LayoutInflater inflater, string title, string content, string cbutton, Action<View, Dialog> btnClick, Context context, DisplayMetrics diplay)
        {
            try
            {
                View v = inflater.Inflate(Resource.Layout.OneButtonWindowLayout, null);
                v.FindViewById<TextView>(Resource.Id.win_title).Text = title;
                v.FindViewById<TextView>(Resource.Id.win_content).Text = content;
                Button popUpBut = v.FindViewById<Button>(Resource.Id.popup_btn_text);
                popUpBut.Text = cbutton;
                Dialog dig = new Dialog(context);
                Window window = dig.Window;
                // RequestWindowFeature has to run before SetContentView, or Android throws.
                dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dig.SetCanceledOnTouchOutside(false);
                dig.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);
                DisplayMetrics metrics = diplay;
                var layoutParameters = v.LayoutParameters;
                dig.SetContentView(v);
                dig.Show();
                var lp = window.Attributes;
                // Width is in pixels: on a 1080 px wide screen the dialog becomes 1030 px.
                lp.Width = metrics.WidthPixels - 50;
                window.Attributes = lp;
                // A transparent window background removes the default dialog frame, so only the
                // inflated layout is drawn.
                window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                popUpBut.Click += (sender, e) =>
                {
                    btnClick(v, dig);
                };
                return v;
            }
            catch (Exception ex)
            {
                System.Console.Write("ERR cmmDroidFunction - GetPopup1Button: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Same dialog flow as GetPopup1Button, but it inflates OneButtonImageWindowLayout and
        /// fills only the content and button text.
        /// </summary>
        public static View GetPopup1ButtonImage(LayoutInflater inflater, string title, string content, string cbutton, Action<View, Dialog> btnClick, Context context, DisplayMetrics diplay)
        {
            try
            {
                View v = inflater.Inflate(Resource.Layout.OneButtonImageWindowLayout, null);
                TextView win_content = v.FindViewById<TextView>(Resource.Id.win_content);
                win_content.Text = content;

                Button popUpBut = v.FindViewById<Button>(Resource.Id.popup_btn_text);
                popUpBut.Text = cbutton;



                Dialog dig = new Dialog(context);
                Window window = dig.Window;
                dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dig.SetCanceledOnTouchOutside(false);
                dig.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);
                DisplayMetrics metrics = diplay;
                var layoutParameters = v.LayoutParameters;
                dig.SetContentView(v);
                dig.Show();
                var lp = window.Attributes;
                lp.Width = metrics.WidthPixels - 50;
                window.Attributes = lp;
                window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                popUpBut.Click += (sender, e) =>
                {
                    btnClick(v, dig);
                };
                return v;
            }
            catch (Exception ex)
            {
                System.Console.Write("ERR cmmDroidFunction - GetPopup1ButtonImage: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Finds the category of service ID by joining BeanServiceCategory to BeanService on
        /// ServiceCategory; returns the first match, or null when the service or its category is
        /// missing.
        /// </summary>
        public static BeanServiceCategory GetServices(int ID)
        {
            using (SQLiteConnection _conn = new SQLiteConnection(CmmVariable.M_DataPath, true))
            {
                var sql = "SELECT a.* From BeanServiceCategory a INNER JOIN BeanService b on a.ID=b.ServiceCategory where b.ID = ?";
                // The value is bound to ?, so it is never spliced into the SQL text.
                var data = _conn.Query<BeanServiceCategory>(sql, ID);
                if (data.Count > 0)
                {
                    return data[0];
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Builds a two-button view without showing it; the caller places it in a dialog. The first
        /// button, labelled cbutton1, calls listener2, and the second, labelled cbutton2, calls
        /// listener, so the listener order is the reverse of the label order. Returns null on
        /// failure.
        /// </summary>
        public static View GetPopup2Button(LayoutInflater inflater, string title, string content, string cbutton1, string cbutton2, Action<View> listener, Action<View> listener2)
        {
            try
            {
                View v = inflater.Inflate(Resource.Layout.TwoButtonWindowLayout, null);
                TextView win_title = v.FindViewById<TextView>(Resource.Id.win_title);
                win_title.Text = title;
                TextView win_content = v.FindViewById<TextView>(Resource.Id.win_content);
                win_content.Text = content;
                Button popUpBut = v.FindViewById<Button>(Resource.Id.popup_btn_text);
                popUpBut.Text = cbutton1;
                Button popUpBut2 = v.FindViewById<Button>(Resource.Id.popup_btn_text2);
                popUpBut2.Text = cbutton2;
                popUpBut.Click += (S, D) =>
                {
                    listener2(v);
                };
                popUpBut2.Click += (sender, e) =>
                {
                    listener(v);
                };
                return v;
            }
            catch (Exception ex)
            {
                System.Console.Write("ERR cmmDroidFunction - GetPopup2Button: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Inflates the worker-change layout without showing it and wires four callbacks: the close
        /// icon calls lister3, yes calls listener2, no calls listener, and the waiting button calls
        /// lister4 with that button and ID.
        /// </summary>
        public static View GetPopup22Button(LayoutInflater inflater, Action<View> listener, Action<View> listener2, Action<View> lister3, Action<View, Button,String> lister4,String ID)
        {
            try
            {
                View v = inflater.Inflate(Resource.Layout.TwoButtonChangeWokerLayout, null);
                var btnClose = v.FindViewById<ImageView>(Resource.Id.btn_close);
                var btnYes = v.FindViewById<Button>(Resource.Id.btn_yes);
                var btnNo = v.FindViewById<Button>(Resource.Id.btn_no);
                var btnWatting = v.FindViewById<Button>(Resource.Id.btn_watting);
                btnClose.Click += (S, D) =>
                {
                    lister3(v);
                };
                btnWatting.Click += (S, D) =>
                {
                    lister4(v,btnWatting,ID);
                };
                btnYes.Click += (S, D) =>
                {
                    listener2(v);
                };
                btnNo.Click += (sender, e) =>
                {
                    listener(v);
                };
                return v;
            }
            catch (Exception ex)
            {
                System.Console.Write("ERR cmmDroidFunction - GetPopup22Button: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// True when the current user, CmmVariable.sysConfig.UserId, has a favorite row for
        /// workerID with FlgDel = 0; several matching rows still give true, and any database error
        /// is logged and reported as false.
        /// </summary>
        public static bool IsWorkerFavourite(string workerID)
        {
            try
            {
                using (SQLiteConnection _conn = new SQLiteConnection(CmmVariable.M_DataPath, true))
                {
                    var sql = "SELECT * FROM BeanFavorite where UserId = ? AND FavoriteId = ? AND FlgDel = 0";
                    var data = _conn.Query<BeanFavorite>(sql, CmmVariable.sysConfig.UserId, workerID);
                    if (data.Count >= 1)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(LogPriority.Error, "IsWorkerFavourite", ex.ToString());
            }
            return false;
        }
    }
}
