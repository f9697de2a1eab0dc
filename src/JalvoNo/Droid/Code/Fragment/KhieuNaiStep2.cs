/*
 * Sends the text the user types as a mailbox message tied to the order given to the constructor,
 * then reports the outcome. OnCreateView inflates the layout and wires the back image and the send
 * text view to their handlers. Gui disables its control, builds the message, runs the blocking
 * send on a worker thread, and then either returns to the previous fragment or shows a dialog.
 * Failures and exceptions hide the processing dialog and show an error notice.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Alnefen.Class;
using Alnefen.Bean;
using Alnefen.DataProvider;
using Android.Views.InputMethods;
using Android.Util;
using Alnefen.Droid.Code.Class;
using System.Threading.Tasks;

namespace JalvoNo.Droid.Code.Fragment
{
    public class KhieuNaiStep2 : Android.App.Fragment
    {
        LayoutInflater _inflater;
        MainActivity myActivity;
        View _rootView;
        private ImageView img_back;
        private EditText edt_note;
        private TextView tv_gui;
        /// <summary>
        /// Only the one-argument constructor sets this. Gui reads its OrderId, ID and IsCar.
        /// </summary>
        private BeanOrder order;
        /// <summary>
        /// Kept as a field so the close handler can dismiss the dialog that is shown after a
        /// successful send.
        /// </summary>
        Android.App.Dialog dig;

        public KhieuNaiStep2(BeanOrder order)
        {
            this.order = order;
        }
        /// <summary>
        /// Leaves order null, so a send from an instance built this way throws while reading the
        /// order and lands in Gui's catch block.
        /// </summary>
        public KhieuNaiStep2()
        {
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _inflater = inflater;
            // The cast requires the host activity to be MainActivity, which also serves as the
            // touch listener and handles BackFragment.
            myActivity = (MainActivity)Activity;
            _rootView = inflater.Inflate(Resource.Layout.khieunai_step2, null);
            img_back = _rootView.FindViewById<ImageView>(Resource.Id.img_back);
            edt_note = _rootView.FindViewById<EditText>(Resource.Id.edt_note);
            tv_gui = _rootView.FindViewById<TextView>(Resource.Id.tv_gui);
            tv_gui.Click += Gui;
            img_back.Click += Back;
            _rootView.SetOnTouchListener(myActivity);
            return _rootView;
        }

        private void Back(object sender, EventArgs e)
        {
            try
            {
                // Going back is handed to the activity, and any exception thrown here is caught
                // and ignored.
                myActivity.BackFragment(null);
            }
            catch (Exception ex)
            {

            }
        }

        private async void Gui(object sender, EventArgs e)
        {
            try
            {
                // Blocks a second tap from sending a duplicate while the await is pending. The
                // finally block re-enables the control whatever the outcome.
                tv_gui.Enabled = false;
                // Empty text sends nothing and shows no message, and the control is simply
                // re-enabled.
                if (!string.IsNullOrEmpty(edt_note.Text))
                {
                    CmmDroidFunction.showProcessingDialog("", myActivity, false);
                    ProviderMailbox pro = new ProviderMailbox();
                    BeanMailbox mail = new BeanMailbox();
                    // The subject joins a localized title with OrderId, so title "X" and OrderId
                    // 25 give "X (#25)". The message's own OrderId takes order.ID instead.
                    mail.Subject = CmmFunction.getTitle("SERVICE_POPUP_COMPLAIN", "") + " (#" + order.OrderId + ")";
                    mail.Content = CmmFunction.getTextFromStr(edt_note.Text).Trim();
                    mail.Created = DateTime.Now;
                    mail.Modified = DateTime.Now;

                    mail.CategoryId = 1;
                    mail.OrderId = order.ID;
                    mail.FromName = Alnefen.Class.CmmVariable.sysConfig.DisplayName;
                    bool kq = false;
                    // SendMail runs on a thread-pool thread so the UI thread stays responsive. Its
                    // result comes back through the captured kq, which is read only after the
                    // await.
                    await Task.Run(() =>
                    {
                        kq = pro.SendMail(mail);
                    });
                    if (kq)
                    {
                        if (order.IsCar == false)
                        {
                            // When IsCar is false, a success notice is shown, then the fragment is
                            // popped and the processing dialog hidden on the UI thread.
                            CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("POPUP_NOTIFY_SUCESS", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                            myActivity.RunOnUiThread(() =>
                            {
                                myActivity.BackFragment(null);
                                CmmDroidFunction.hideProcessingDialog();
                            });
                        }
                        else
                        {
                            myActivity.RunOnUiThread(() =>
                            {

                                CmmDroidFunction.hideProcessingDialog();
                                View view = _inflater.Inflate(Resource.Layout.custom_dialog_cam_on, null);
                                ImageView img_close = view.FindViewById<ImageView>(Resource.Id.img_close);
                                if (view != null)
                                {
                                    dig = new Android.App.Dialog(_rootView.Context);
                                    Window window = dig.Window;
                                    // Feature 1 is Android's no-title window feature. It has to be
                                    // requested before SetContentView.
                                    dig.RequestWindowFeature(1);
                                    dig.SetCanceledOnTouchOutside(false);
                                    dig.SetCancelable(true);
                                    window.SetGravity(GravityFlags.Center);
                                    DisplayMetrics displaymetrics = Resources.DisplayMetrics;
                                    ViewGroup.LayoutParams layoutParams = view.LayoutParameters;
                                    dig.SetContentView(view);
                                    // The width is changed after Show. It is the screen width
                                    // minus 10 pixels, so a 1080-pixel screen gives 1070.
                                    dig.Show();
                                    WindowManagerLayoutParams wlp = window.Attributes;
                                    wlp.Width = displaymetrics.WidthPixels - 10;
                                    window.Attributes = wlp;
                                }

                                // Closing dismisses the dialog and then pops this fragment, so the
                                // user leaves the screen only after closing it.
                                img_close.Click += (vv, ee) =>
                                {
                                    dig.Dismiss();
                                    myActivity.BackFragment(null);
                                };
                            });
                        }
                    }
                    else
                    {
                        // When SendMail returns false, the typed text stays in the field, so the
                        // user can tap send again.
                        CmmDroidFunction.hideProcessingDialog();
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while building or sending the message takes the same error path as
                // a failed send.
                CmmDroidFunction.hideProcessingDialog();
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                tv_gui.Enabled = true;
            }
        }
    }
}
