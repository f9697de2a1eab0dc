/*
 * Shows a service's description as HTML in a WebView, with a back control and, optionally, a
 * button that continues to the order form. The constructor takes the order, the service category,
 * the service and display flags. OnCreateView builds the page from a localised template. The next
 * button refreshes settings data before opening OrderService1Fragment with the same objects.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;

using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;

namespace JalvoNo.Droid.Code.Fragment
{
    public class DescriptionServiceFragment : Android.App.Fragment
    {
        private MainActivity myActivity;
        private BeanServiceCategory obj;
        private BeanService obj1;
        private BeanOrder order;
        private bool isReadOnly;
        private View _rootView;
        private bool justOne;
        private string justOneID;
        private string titleParent;
        private bool m_isShowBtnNext = true;

        /// <summary>
        /// v sets isReadOnly. _isJustOne and _justOneID are only passed on to
        /// OrderService1Fragment. A non-empty titleParent replaces the category title as the
        /// heading, and isShowBtnNext set to false removes the register area.
        /// </summary>
        public DescriptionServiceFragment(BeanOrder order, BeanServiceCategory obj, BeanService obj1, bool v = false, bool _isJustOne = false, string _justOneID = null, string titleParent = null, bool isShowBtnNext = true)
        {
            this.order = order;
            this.obj = obj;
            this.obj1 = obj1;
            this.isReadOnly = v;
            this.justOne = _isJustOne;
            this.justOneID = _justOneID;
            this.titleParent = titleParent;
            m_isShowBtnNext = isShowBtnNext;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            try
            {
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.desc_service_frag, null);
                ImageView imgBackSer = _rootView.FindViewById<ImageView>(Resource.Id.imgBackSer);
                TextView lbl_title_sk = _rootView.FindViewById<TextView>(Resource.Id.lbl_title_sk);
                Button btnRegNext = null;
                WebView webView_sk = _rootView.FindViewById<WebView>(Resource.Id.webView_sk);
                // Without the next button, the register container is removed from its parent and
                // the content area gets layout weight 0.9. The back icon also becomes an up arrow.
                if (!m_isShowBtnNext)
                {
                    LinearLayout lin_register = _rootView.FindViewById<LinearLayout>(Resource.Id.btn_register);
                    ((LinearLayout)lin_register.Parent).RemoveView(lin_register);
                    LinearLayout lin = _rootView.FindViewById<LinearLayout>(Resource.Id.lin);
                    lin.LayoutParameters = new TableLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 0.9f);
                    imgBackSer.SetImageResource(Resource.Drawable.icon_arrow_up);
                }
                else
                {
                    imgBackSer.SetImageResource(Resource.Drawable.exit_arrow);
                    // btnRegNext is only looked up in this branch, so it stays null when the
                    // register area was removed. The null check before its click is wired depends
                    // on this.
                    btnRegNext = _rootView.FindViewById<Button>(Resource.Id.btnRegNext);
                    if (isReadOnly)
                        btnRegNext.Visibility = ViewStates.Visible;
                    else
                        btnRegNext.Visibility = ViewStates.Visible;
                }

                if (!string.IsNullOrEmpty(titleParent))
                {
                    lbl_title_sk.Text = titleParent;
                }
                else
                {
                    // obj.Title is read whenever titleParent is empty.
                    lbl_title_sk.Text = obj.Title;
                }
                webView_sk.VerticalScrollBarEnabled = false;
                webView_sk.HorizontalScrollBarEnabled = false;
                webView_sk.SetPadding(20, 0, 20, 0);
                string content = string.Empty;
                if (!string.IsNullOrEmpty(obj1.Content))
                {
                    content = obj1.Content;
                }
                // The template comes from the localised titles with an empty fallback. Its markers
                // "tieude" and "noidung" are replaced by the category title and the service
                // content, so "<h3>tieude</h3>noidung" becomes the heading followed by the body.
                string strCondition = CmmFunction.getTitle("ORDERDESCRIPTION_LB_CONDITION", "");

                if (strCondition.Contains("tieude"))
                {
                    strCondition = strCondition.Replace("tieude", obj.Title);
                }
                if (strCondition.Contains("noidung"))
                {
                    strCondition = strCondition.Replace("noidung", obj1.Content);
                }
                string strHtml = strCondition;
                // The finished string is loaded into the WebView as UTF-8 HTML.
                webView_sk.LoadData(strHtml, "text/html; charset=utf-8", "UTF-8");

                imgBackSer.Click += ImgBackSer_Click;
                if (btnRegNext != null)
                {
                    btnRegNext.Click += BtnRegNext_Click;
                }
                return _rootView;
            }
            catch (Exception ex)
            {
                // On failure, the error is logged and shown as a toast, and null is returned so no
                // view is shown.
                Log.Error("DescriptionServiceFragment", ex.ToString());
                if (Activity != null)
                    Toast.MakeText(Activity, ex.Message, ToastLength.Short).Show();
            }

            return null;
        }

        public override void OnDestroyView()
        {
            // Drops the activity and view references when the view is torn down.
            myActivity = null;
            _rootView = null;
            base.OnDestroyView();
        }

        public DescriptionServiceFragment()
        {
        }

        /// <summary>
        /// Divides the default display's width by the resource metrics width and returns it as a
        /// percentage; equal widths give "100", which parses to 100.
        /// </summary>
        private int getScale()
        {
            Display display = _rootView.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay;
            int width = display.Width;
            DisplayMetrics dm = Resources.DisplayMetrics;
            int WidthScreen = dm.WidthPixels;
            double scl = double.Parse(width.ToString()) / double.Parse(WidthScreen.ToString());
            scl = scl * 100;
            return int.Parse(scl.ToString());
        }

        private void ImgBackSer_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes back through the activity; any error here is swallowed.
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.BackFragment(null);
                });
            }
            catch (Exception)
            {
            }


        }

        private async void BtnRegNext_Click(object sender, EventArgs e)
        {
            try
            {
                ProviderBase pro = new ProviderBase();
                // Refreshes BeanSettings master data on a worker thread before moving on, passing
                // the arguments to ProviderBase.UpdateMasterData exactly as written.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    pro.UpdateMasterData<BeanSettings>(null, true, 1000, true, false);
                });
                // Opens the order form with the same order, category and service, not read-only,
                // carrying the just-one flag and id. If the refresh throws, this step is skipped
                // and the error is shown as a toast.
                OrderService1Fragment frag = new OrderService1Fragment(order, obj, obj1, false, justOne, justOneID);
                myActivity.ShowFragment(FragmentManager, frag, "orderService1", 0);
            }
            catch (Exception ex)
            {
                Log.Error("DescriptionServiceFragment", ex.ToString());
                if (Activity != null)
                    Toast.MakeText(Activity, ex.Message, ToastLength.Short).Show();
            }
        }
    }
}
