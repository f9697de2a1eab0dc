/*
 * Shows the signed-in customer's membership grade, their points, how many points remain to the
 * next grade, and a list of their finished orders. OnCreateView binds the views, wires the close
 * and redeem buttons, then starts getUserinfo without waiting, so the view is returned before any
 * data arrives. getUserinfo loads the user record on a worker thread. Then, on the UI thread, it
 * fills the grade texts and progress bar and calls loadData, which reads orders from the local
 * SQLite database and binds them to the list.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using JalvoNo.Droid.Code.Adapter;
using SQLite;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalvoNo.Droid.Code.Fragment
{
    public class CustomerGradeFragment : Android.App.Fragment
    {
        private MainActivity myActivity;
        private View _rootView;
        private LayoutInflater _inflater;
        private ImageView btn_Close;
        private TextView txt_grade_vn;
        private TextView txt_grade_en;
        private TextView txt_grade_point;
        private TextView txt_point_remain;
        private TextView txt_memberFrom;
        private ListView lst_customer_point;
        private ProgressBar progressBarPoint;
        /// <summary>
        /// Points earned inside the current band, the band's width and the band's upper bound;
        /// getUserinfo fills all three for each level.
        /// </summary>
        private int curent_point;
        private int curent_gradePoint;
        private int next_gradePoint;
        private List<BeanUser> lst_users;
        /// <summary>
        /// Share of the current band already earned. For levels 1 to 3 it runs from 0 to 1 and is
        /// scaled by 100 for the progress bar.
        /// </summary>
        private float ti_le;
        private List<BeanOrder> lst_orders;
        private Button BT_doidiem;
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
                _rootView = inflater.Inflate(Resource.Layout.customer_grade_frag, null);
                txt_grade_vn = _rootView.FindViewById<TextView>(Resource.Id.txt_grade_vn);
                txt_grade_en = _rootView.FindViewById<TextView>(Resource.Id.txt_grade_en);
                txt_grade_point = _rootView.FindViewById<TextView>(Resource.Id.txt_point);
                txt_memberFrom = _rootView.FindViewById<TextView>(Resource.Id.txt_memberFrom);
                txt_point_remain = _rootView.FindViewById<TextView>(Resource.Id.txt_point_remain);
                progressBarPoint = _rootView.FindViewById<ProgressBar>(Resource.Id.progressBarPoint);
                lst_customer_point = _rootView.FindViewById<ListView>(Resource.Id.lst_customer_point);
                btn_Close = _rootView.FindViewById<ImageView>(Resource.Id.btn_Close);
                btn_Close.Click += Btn_Close_Click;
                BT_doidiem = _rootView.FindViewById<Button>(Resource.Id.BT_doidiem);
                BT_doidiem.Click += BT_doidiem_Click;
                // getUserinfo is async void, so the view below is returned while the user lookup
                // is still running. Its errors are caught inside it, not by the catch here.
                getUserinfo();
                return _rootView;
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "PaymentInfoFragment - OnCreateView", "");
                // _rootView can still be null here if inflating the layout failed.
                return _rootView;
            }
        }


        private async void getUserinfo()
        {
            try
            {
                ProviderUser pu2 = new ProviderUser();
                List<string> lst_userID = new List<string>();
                lst_users = new List<BeanUser>();
                // Only the current user's id is requested, and only the first returned record is
                // read.
                lst_userID.Add(CmmVariable.sysConfig.UserId);
                await Task.Run(() =>
                  {
                      lst_users = pu2.GetUsersInfo(lst_userID);
                      // The lookup runs off the UI thread, so every view update is sent back
                      // through the activity.
                      myActivity.RunOnUiThread(() =>
                      {
                          try
                          {
                          // When no record comes back, nothing is filled in and loadData is not
                          // called.
                          if (lst_users.Count > 0)
                          {
                              int con = 0;
                              txt_grade_vn.Text = CmmFunction.getTitle("CMM_TEXT_CUS_GRADE_" + lst_users[0].Level, "");
                              txt_grade_en.Text = CmmFunction.getTitle("CMM_TEXT_CUS_GRADE_" + lst_users[0].Level + "_EN", "");
                              curent_point = lst_users[0].Point;
                              // Created is a nullable date. Reading Value when it is empty throws,
                              // which lands in the catch below and skips the rest, including
                              // loadData.
                              txt_memberFrom.Text = CmmFunction.getTitle("CMM_TEXT_35", "Đã là thành viên từ: ") + lst_users[0].Created.Value.ToString("MM/yyyy");
                              // The point bands are 0–150 for level 0, 150–500 for level 1,
                              // 500–1000 for level 2 and 1000–1500 for level 3; level 4 is the top
                              // grade. Any other level matches no case, leaves the point texts
                              // unchanged, and still reaches loadData.
                              switch (lst_users[0].Level)
                              {
                                  // Level 0 drives the bar in raw points: Max is 150 and Progress
                                  // is PointSave. For example, 90 points shows 90 of 150 with 60
                                  // remaining.
                                  case 0:
                                      next_gradePoint = 150;
                                      curent_gradePoint = 150;
                                      curent_point = lst_users[0].PointSave;
                                      con = (curent_gradePoint - curent_point);
                                      ti_le = (float)curent_point / (float)curent_gradePoint * 100;
                                      progressBarPoint.Max = next_gradePoint;
                                      progressBarPoint.Progress = curent_point;
                                      txt_grade_point.Text = lst_users[0].PointSave + " " + CmmFunction.getTitle("CMM_TEXT_33", "điểm").ToLower();
                                      txt_point_remain.Text = con + " " + CmmFunction.getTitle("CMM_TEXT_34", "điểm nữa là đến hạng") + " " + CmmFunction.getTitle("CMM_TEXT_CUS_GRADE_1", "");
                                      break;
                                  // Levels 1 to 3 show progress inside the band as a percentage.
                                  // For example, level 1 with 325 points gives a band width of
                                  // 350, 175 points into the band, 175 remaining, a ratio of 0.5
                                  // and Progress 50 of 100.
                                  case 1:
                                      next_gradePoint = 500;
                                      curent_gradePoint = (next_gradePoint - 150);
                                      curent_point = (lst_users[0].PointSave - 150);
                                      con = (curent_gradePoint - curent_point);
                                      ti_le = (float)curent_point / (float)curent_gradePoint;
                                      progressBarPoint.Max = 100;
                                      // Math.Round returns a whole-valued double, and its string
                                      // form parses as an integer.
                                      progressBarPoint.Progress = Int32.Parse(Math.Round(ti_le * 100).ToString());
                                      txt_grade_point.Text = lst_users[0].PointSave + " " + CmmFunction.getTitle("CMM_TEXT_33", "điểm").ToLower();
                                      txt_point_remain.Text = con + " " + CmmFunction.getTitle("CMM_TEXT_34", "điểm nữa là đến hạng") + " " + CmmFunction.getTitle("CMM_TEXT_CUS_GRADE_2", "");
                                      break;
                                  case 2:
                                      next_gradePoint = 1000;
                                      curent_gradePoint = (next_gradePoint - 500);
                                      curent_point = (lst_users[0].PointSave - 500);
                                      con = (curent_gradePoint - curent_point);
                                      ti_le = (float)curent_point / (float)curent_gradePoint;
                                      progressBarPoint.Progress = Int32.Parse(Math.Round(ti_le * 100).ToString());
                                      progressBarPoint.Max = 100;
                                      txt_grade_point.Text = lst_users[0].PointSave + " " + CmmFunction.getTitle("CMM_TEXT_33", "điểm").ToLower();
                                      txt_point_remain.Text = con + " " + CmmFunction.getTitle("CMM_TEXT_34", "điểm nữa là đến hạng") + " " + CmmFunction.getTitle("CMM_TEXT_CUS_GRADE_3", "");
                                      break;
                                  case 3:
                                      next_gradePoint = 1500;
                                      curent_gradePoint = (next_gradePoint - 1000);
                                      curent_point = (lst_users[0].PointSave - 1000);
                                      con = (curent_gradePoint - curent_point);
                                      ti_le = (float)curent_point / (float)curent_gradePoint;
                                      progressBarPoint.Progress = Int32.Parse(Math.Round(ti_le * 100).ToString());
                                      progressBarPoint.Max = 100;
                                      txt_grade_point.Text = lst_users[0].PointSave + " " + CmmFunction.getTitle("CMM_TEXT_33", "điểm").ToLower();
                                      txt_point_remain.Text = con + " " + CmmFunction.getTitle("CMM_TEXT_34", "điểm nữa là đến hạng") + " " + CmmFunction.getTitle("CMM_TEXT_CUS_GRADE_4", "");
                                      break;
                                  // The top grade has no next band, so the bar is set to 100 and a
                                  // congratulation message replaces the remaining-points text.
                                  case 4:
                                      progressBarPoint.Progress = 100;
                                      txt_grade_point.Text = lst_users[0].PointSave + " " + CmmFunction.getTitle("CMM_TEXT_33", "điểm").ToLower();
                                      txt_point_remain.Text = CmmFunction.getTitle("CMM_TEXT_38", "Chúc mừng bạn đã là thành viên Kim Cương");
                                      break;
                              }
                              // This call is still inside the UI-thread callback, so the database
                              // read in loadData runs on the UI thread.
                              loadData();
                          }
                          }
                          catch (Exception ex)
                          {
                              Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "CustomerGrade - getUserinfo - ERR: ", ex.ToString());
                          }
                      });
                  });
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "CustomerGrade - getUserinfo - ERR: ", ex.ToString());
            }
        }
        private void loadData()
        {
            try
            {
                lst_orders = new List<BeanOrder>();
                // The connection is opened for each call and disposed before the adapter is built.
                using (SQLiteConnection db1 = new SQLiteConnection(CmmVariable.M_DataPath, true))
                {
                // Lists only this customer's orders that have a ParentID and a status of 4 or 5,
                // newest StartDate first.
                string queryStr = "SELECT * FROM BeanOrder WHERE CustomerId = ? AND ParentID IS NOT NULL AND (Status = 4 OR Status = 5) ORDER BY StartDate DESC";
                lst_orders = db1.Query<BeanOrder>(queryStr, CmmVariable.sysConfig.UserId);
                }
                // When no orders match, the list keeps whatever adapter it already had.
                if (lst_orders.Count > 0)
                {
                    CustomerGradeAdapter adapter = new CustomerGradeAdapter(_rootView.Context, lst_orders);
                    lst_customer_point.Adapter = adapter;
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "CustomerGrade - loadData - ERROR: ", ex.ToString());
            }
        }

        private void Btn_Close_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes back from this screen through the activity's BackFragment, on the UI
                // thread.
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.BackFragment(null);
                });

            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "CustomerGrade", ex.ToString());
            }
        }

        private void BT_doidiem_Click(object sender, EventArgs e)
        {
            try
            {
                // Closes the drawer first, then opens the voucher screen, built with argument 2
                // and added under the tag "Voucher".
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.CloseDawer();
                    VoucherFragment voucher = new VoucherFragment(2);
                    myActivity.ShowFragment(FragmentManager, voucher, "Voucher", 0);
                });
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
