/*
 * Lets a user pick a worker's service category and a free half-hour slot on a chosen day, then
 * opens the next booking screen with that choice. OnCreateView builds the day's slot list, starts
 * the schedule load, fills the category spinner and wires the handlers. Each date change resets
 * the slot views, reloads the worker's schedule for that day and recolours the slots. Free slots
 * become clickable, and the clicked slot's text is kept in tempValueTime. The next button only
 * proceeds once a category and a time are set and the "choose service" label has been removed.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Android.Widget.AdapterView;

namespace JalvoNo.Droid.Code.Fragment
{
    public class CalendarFragment : Android.App.Fragment, AdapterView.IOnItemSelectedListener
    {
        /// <summary>
        /// Category passed to the next screen: it is set to the first parent category after
        /// loading, then replaced by each spinner selection.
        /// </summary>
        BeanServiceCategory cate = new BeanServiceCategory();
        private MainActivity myActivity;
        private Android.Views.View _rootView;
        /// <summary>
        /// Day currently shown. Only its date part is used to build slots and to query the
        /// schedule.
        /// </summary>
        private DateTime temp = DateTime.Now;
        /// <summary>
        /// The day's candidate slots. GetListBusy removes booked times from this same list, so
        /// after a load it holds only the free times.
        /// </summary>
        List<DateTime> lstWorkTime = new List<DateTime>();
        List<DateTime> lstDataBusy;
        List<BeanServiceCategory> m_lst;
        List<BeanServiceCategory> m_lstParentServices;
        BeanUser user;
        /// <summary>
        /// Text of the selected slot, such as "14:30". It is cleared on each date change.
        /// </summary>
        string tempValueTime = "";
        /// <summary>
        /// Slot views that currently have Text_Click attached, so RemoveEvent can detach them
        /// before a reload.
        /// </summary>
        List<TextView> lstControlEvent;
        int maxTime = 60 * 3;
        private TextView m_lbCalendarChooseService;
        private int m_plusHoureBusy = 3; //thời gian chuyển đi
        /// <summary>
        /// Shared by GetListServices and OnItemSelected. Whichever of the two runs first only sets
        /// it, and the next one removes the label.
        /// </summary>
        bool m_flgFirstLoadCompleted = false;
        

        public CalendarFragment()
        {
        }

        /// <summary>
        /// T18 overrides the default of 3 hours. If the setting is not empty but is not an integer,
        /// TryParse writes 0, so today's block ends at the current time.
        /// </summary>
        public CalendarFragment(BeanUser user, List<BeanServiceCategory> lst)
        {
            this.user = user;
            m_lst = lst;
            var plus = CmmFunction.getAppSetting("T18");
            if (!string.IsNullOrEmpty(plus))
            {
                int.TryParse(plus, out m_plusHoureBusy);
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // The T18 hour count is turned into minutes, for example 2 becomes 120. A value
                // that is not an integer makes Parse throw, so the catch logs it and no view is
                // returned.
                if (CmmFunction.getAppSetting("T18") != null)
                {
                    maxTime = (int.Parse(CmmFunction.getAppSetting("T18").ToString()) * 60);
                }
                else
                {
                    maxTime = 180;
                }


                lstControlEvent = new List<TextView>();
                // _rootView is still null here, so this only rebuilds the time list and touches no
                // views.
                SetListDefault();
                lstDataBusy = new List<DateTime>();
                // SetView needs _rootView, which is only assigned further down. The part of
                // GetData that touches views runs after its awaited schedule query completes.
                GetData();
                myActivity = (MainActivity)this.Activity;
                _rootView = inflater.Inflate(Resource.Layout.CalendarWorkerServicesPanelMain, null);
                ImageView imgBackSer = _rootView.FindViewById<ImageView>(Resource.Id.imgBackSer);
                ImageView imgCalenderHourNext = _rootView.FindViewById<ImageView>(Resource.Id.img_calenderHourNext);
                ImageView imgCalenderHourBack = _rootView.FindViewById<ImageView>(Resource.Id.img_calenderHourBack);
                TextView lblDateCalenda = _rootView.FindViewById<TextView>(Resource.Id.lbl_dateCalenda);
                TextView lbl_Username = _rootView.FindViewById<TextView>(Resource.Id.lbl_serviceselected);
                RelativeLayout LayoutCalendar = _rootView.FindViewById<RelativeLayout>(Resource.Id.LayoutCalendar);
                m_lbCalendarChooseService = _rootView.FindViewById<TextView>(Resource.Id.lblCalendarChooseService);
                LayoutCalendar.Click += delegate (object s, EventArgs v)
                {
                    LayoutCalendar_Click(lblDateCalenda);
                };

                if (user != null)
                {
                    lbl_Username.Text = user.FullName;
                }
                Spinner spinCalendar = _rootView.FindViewById<Spinner>(Resource.Id.sprCalendar);
                Button btnRegNext = _rootView.FindViewById<Button>(Resource.Id.btn_reg_next);

                imgBackSer.Click += ImgBackSer_Click;

                _rootView.SetOnTouchListener(myActivity);
                CmmDroidFunction.SetTitleToView(_rootView);
                SetData(lblDateCalenda, DateTime.Now);

                GetListServices(spinCalendar);
                spinCalendar.OnItemSelectedListener = this;
                btnRegNext.Click += BtnRegNext_Click;
                return _rootView;
            }
            catch (System.Exception ex)
            {
                CmmFunction.logErr(ex, "view ProfileWorker", "");
            }
            return null;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }

        /// <summary>
        /// Detaching the label and setting the field to null makes a second call do nothing. The
        /// null field is also the gate BtnRegNext checks.
        /// </summary>
        private void removeLableChooseService()
        {
            if (m_lbCalendarChooseService != null)
            {
                ((ViewGroup)m_lbCalendarChooseService.Parent).RemoveView(m_lbCalendarChooseService);
                m_lbCalendarChooseService = null;
            }
        }

        /// <summary>
        /// Builds the tag that finds a slot's TextView. 14:30 gives "1430" and the tag "lbl1430".
        /// 06:30 gives "0630", and the leading zero is dropped to give "lbl630".
        /// </summary>
        private string GetTime(DateTime dt)
        {
            string result = dt.ToString("HH") + dt.ToString("mm");

            if (dt.Hour <= 9)
            {
                result = result.Substring(1, result.Length - 1);
            }
            return "lbl" + result;
        }

        /// <summary>
        /// Builds 35 slots 30 minutes apart from 06:00 to 23:00 on the day in temp. If the view
        /// exists, it also resets each slot to dark text on a transparent background and detaches
        /// its click handler.
        /// </summary>
        private void SetListDefault()
        {
            int i = 0;
            lstWorkTime = null;
            lstWorkTime = new List<DateTime>();
            DateTime dtBegin = new DateTime(temp.Year, temp.Month, temp.Day, 6, 0, 0);
            while (lstWorkTime.Count < 35)
            {
                DateTime dt = dtBegin.AddMinutes(i);
                lstWorkTime.Add(dt);
                if (_rootView != null)
                {
                    var txt = (TextView)_rootView.FindViewWithTag(GetTime(dt));
                    if (txt != null)
                    {
                        txt.SetTextColor(new Android.Graphics.Color(25, 25, 30));
                        txt.SetBackgroundResource(Resource.Drawable.transparent);
                        txt.Click -= Text_Click;
                    }
                }
                i = i + 30;
            }
        }

        /// <summary>
        /// A slot is removed when StartDate &lt;= slot &lt;= DueDate, or when it equals StartDate
        /// if there is no DueDate. For example, 08:00–09:00 removes 08:00, 08:30 and 09:00.
        /// </summary>
        private List<DateTime> GetListBusy(List<WorkerSchedule> lst)
        {
            var tam = lstWorkTime;
            try
            {
                foreach (WorkerSchedule ww in lst)
                {
                    tam.RemoveAll(o => o >= ww.StartDate && o <= (ww.DueDate ?? ww.StartDate)
                    );
                }
            }
            catch (Exception ex)
            {

            }
            return tam;
        }

        private void GetListFreeTime(List<WorkerSchedule> lstWorker)
        {
            // No bookings and a day later than this time yesterday: every slot is free.
            if (lstWorker.Count == 0 && temp > DateTime.Now.AddDays(-1))
            {
                foreach (DateTime w in lstWorkTime)
                {
                    SetView(w, true);
                }
            }
            else
            {
                List<DateTime> lstFreeTime = GetListBusy(lstWorker);
                var tempdt = DateTime.Now.AddDays(-1);
                // A date not later than exactly one day ago counts as past, and its slots are all
                // greyed out.
                double totalseconds = Math.Round((temp - tempdt).TotalSeconds, 0);
                if (totalseconds <= 0)
                {
                    foreach (DateTime w in lstWorkTime)
                    {
                        SetView(w, false);
                    }
                }
                else if (lstFreeTime != null && lstFreeTime.Count > 0)
                {
                    foreach (DateTime w in lstFreeTime)
                    {
                        SetView(w, true);
                    }
                }
                else
                {
                    foreach (DateTime w in lstWorkTime)
                    {
                        SetView(w, true);
                    }
                }
            }
        }

        /// <summary>
        /// isType true means free: dark text, calendar background, a click handler, and tracking in
        /// lstControlEvent. False gives grey text on the brand_info colour with no handler.
        /// </summary>
        private void SetView(DateTime w, bool isType)
        {
            var txt = (TextView)_rootView.FindViewWithTag(GetTime(w));
            txt.SetTextColor((isType) ? new Android.Graphics.Color(25, 25, 30) : new Android.Graphics.Color(220, 220, 220));
            txt.SetBackgroundResource((isType) ? Resource.Drawable.custom_background_calendar : Resource.Color.brand_info);
            if (isType)
            {
                txt.Click += Text_Click;
                lstControlEvent.Add(txt);
            }
        }

        private void SetFreeTime(List<WorkerSchedule> lstWorker)
        {
            try
            {
                GetListFreeTime(lstWorker);

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Detaches Text_Click from every tracked slot before a reload, so the handler is not
        /// attached a second time to slots that stay free.
        /// </summary>
        private void RemoveEvent()
        {
            try
            {
                if (lstControlEvent != null && lstControlEvent.Count > 0)
                {
                    for (int i = 0; i < lstControlEvent.Count; i++)
                    {
                        lstControlEvent[i].Click -= Text_Click;
                    }
                    lstControlEvent = new List<TextView>();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// If no categories were passed in, they are fetched for the user on a background thread.
        /// The distinct positive parent IDs are then collected.
        /// </summary>
        private async void GetListServices(Spinner spiner)
        {
            if (m_lst == null || m_lst.Count == 0)
            {
                ProviderUser prd = new ProviderUser();
                await Task.Run(() =>
                {
                    m_lst = prd.GetWorkerCateServicesbyUser(user);
                });
            }

            if (m_lst != null && m_lst.Count > 0)
            {
                List<int> listParent = new List<int>();
                foreach (BeanServiceCategory s in m_lst)
                {
                    if (s.ParentCategoryId > 0 && !listParent.Contains(s.ParentCategoryId))
                    {
                        listParent.Add(s.ParentCategoryId);
                    }
                }

                if (listParent.Count > 0)
                {
                    // The IDs are integers joined into the IN list. Only top-level rows with
                    // Status 0 are kept, listed by [Order] from highest to lowest.
                    string query = string.Format("SELECT * FROM BeanServiceCategory where ParentCategoryId = 0 AND Status = 0 AND ID IN ({0}) Order By [Order] DESC", string.Join(",", listParent));
                    using (SQLiteConnection conn = new SQLiteConnection(CmmVariable.M_DataPath, true))
                    {
                        m_lstParentServices = conn.Query<BeanServiceCategory>(query);
                    }
                    if (m_lstParentServices != null && m_lstParentServices.Count > 0)
                    {
                        List<string> lstText = new List<string>();
                        foreach (BeanServiceCategory dr in m_lstParentServices)
                        {
                            lstText.Add(dr.Title);
                        }

                        var adapter = new ArrayAdapter<string>(_rootView.Context, Resource.Drawable.SimpleSpinerText, lstText);
                        spiner.Adapter = adapter;

                        if (m_lstParentServices.Count > 0)
                        {
                            if (m_lstParentServices != null && m_lstParentServices.Count > 0)
                            {
                                cate = m_lstParentServices[0];
                            }
                            if (m_flgFirstLoadCompleted)
                            {
                                removeLableChooseService();
                            }
                            m_flgFirstLoadCompleted = true;
                        }
                        // With exactly one category loaded there is nothing to choose, so the
                        // label is removed straight away.
                        if (m_lst.Count == 1)
                        {
                            removeLableChooseService();
                        }

                    }
                }
            }
        }

        private void SetData(TextView lbl, DateTime dt)
        {
            // Uses the current culture, giving text in the shape "Monday, 5 March".
            lbl.Text = dt.ToString("dddd") + ", " + dt.Day + " " + dt.ToString("MMMM");
        }

        /// <summary>
        /// The order matters. Handlers are detached first, then temp changes, so SetListDefault
        /// builds slots for the new day. The old selection is cleared before GetData reloads.
        /// </summary>
        private void ChangeDate(TextView text, DateTime dt)
        {
            RemoveEvent();
            temp = dt;
            tempValueTime = "";
            tempTextView = null;
            SetListDefault();
            SetData(text, temp);
            GetData();
        }

        TextView tempTextView;

        /// <summary>
        /// Loads the worker's bookings for temp off the UI thread, then marks free slots. A
        /// processing dialog is shown for the whole run, and the finally block always hides it,
        /// even if an error is swallowed.
        /// </summary>
        private async void GetData()
        {
            List<DateTime> lst = new List<DateTime>();
            try
            {
                List<WorkerSchedule> worker = new List<WorkerSchedule>();
                CmmDroidFunction.showProcessingDialog("", myActivity, true);
                ProviderOrder pro = new ProviderOrder();
                await Task.Run(() =>
                {
                    worker = pro.GetWorkerSchedule(user.ID, temp);
                });

                if (worker.Count > 0)
                {
                    for (int i = 0; i < worker.Count; i++)
                    {
                        lst.Add(worker[i].StartDate);
                    }
                }
                // When temp is today, an extra block is added to the same list that SetFreeTime
                // receives.
                var check = DateTime.Now.Year == temp.Year && DateTime.Now.Month == temp.Month && DateTime.Now.Day == temp.Day;
                // temp ngay hien tai
                if (check)
                {
                    // lay tiep tru nhung khoang trong sau cua ngay hom nay
                    var elementTime = worker;
                    // Blocks from 06:00 until now plus m_plusHoureBusy hours. For example, at
                    // 10:15 with 3 hours it ends at 13:15, removing slots 06:00 to 13:00.
                    WorkerSchedule w = new WorkerSchedule()
                    {
                        StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                        DateTime.Now.Day, 6, 0, 0),
                        DueDate = DateTime.Now.AddHours(m_plusHoureBusy)
                    };
                    elementTime.Add(w);
                }

                SetFreeTime(worker);
            }
            catch (Exception ex)
            {
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Opens a date picker starting at temp. The chosen date goes through ChangeDate with the
        /// date label.
        /// </summary>
        private void LayoutCalendar_Click(TextView textview)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                ChangeDate(textview, time);
            }, temp);
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Only free slots reach this handler. The previously chosen slot gets its free background
        /// back, and the new one is highlighted blue and remembered.
        /// </summary>
        private void Text_Click(object sender, EventArgs e)
        {
            TextView n = sender as TextView;
            try
            {
                tempValueTime = n.Text;
                if (tempTextView != null)
                {
                    tempTextView.SetBackgroundResource(Resource.Drawable.custom_background_calendar);
                }

                // set color for text view
                n.SetBackgroundColor(new Android.Graphics.Color(0, 115, 199));
                tempTextView = n;
            }
            catch (Exception)
            {
            }
        }

        private void BtnRegNext_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            btn.Enabled = false;
            try
            {
                // Proceeds only after the label was removed, with a category set and a time
                // picked. "14:30" is split on ':' into hour 14 and minute 30 on the day in temp.
                if (m_lbCalendarChooseService == null && cate != null && !string.IsNullOrEmpty(tempValueTime))
                {
                    string[] result = tempValueTime.Split(':');
                    DateTime dt = new DateTime(temp.Year, temp.Month, temp.Day, int.Parse(result[0].ToString()), int.Parse(result[1].ToString()), 0);
                    ChossenFragment frag = new ChossenFragment(cate, true, user.ID, dt, m_lst);
                    myActivity.ShowFragment(FragmentManager, frag, "Chossen", 0);
                }
                else
                {
                    // If any condition is missing, a dialog is shown instead.
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTER_SERVICES_WORKER2", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                }
                return;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // The finally block runs even after the return above, so the button is re-enabled
                // on every path.
                btn.Enabled = true;
            }

        }

        private void ImgBackSer_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes back to the profile screen of the same user.
                ProfileWorkerFragment frag = new ProfileWorkerFragment(user);
                myActivity.ShowFragment(FragmentManager, frag, "profileWorker", 0);
            }
            catch (Exception)
            {
            }
        }

        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            // position indexes m_lstParentServices, which is in the same order as the spinner's
            // titles.
            if (m_lstParentServices != null && m_lstParentServices.Count > 0)
            {
                cate = m_lstParentServices[position];
            }

            if (m_flgFirstLoadCompleted)
            {
                removeLableChooseService();
            }
            m_flgFirstLoadCompleted = true;
        }

        public void OnNothingSelected(AdapterView parent)
        {
        }
    }
}
