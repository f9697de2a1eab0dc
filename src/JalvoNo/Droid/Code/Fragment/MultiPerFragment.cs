/*
 * Shows a card for one worker with name, love count, a halved rating, a favourite icon, and an
 * avatar shown in two image views. The constructor also saves the user as JSON in the argument
 * bundle, and OnCreate restores it when the fragment is re-created without it. Tapping the heart
 * opens a yes/no dialog, and Yes runs Love, which adds or removes the favourite through
 * ProviderUser and updates the count and icon. Tapping the name opens ProfileWorkerFragment.
 * Avatars that download successfully are appended to a static list that NewInstance assigns and
 * every instance shares.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using JalvoNo.Droid.Code.Adapter;
using JalvoNo.Droid.Code.Class;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Content;
using Android.Util;
using Android.Graphics;
using System.Collections.Generic;
using SQLite;
using Android.Graphics.Drawables.Shapes;
using Android.Graphics.Drawables;

namespace JalvoNo.Droid.Code.Fragment
{
    public class MultiPerFragment : Android.Support.V4.App.Fragment
    {
        int v1;
        /// <summary>
        /// Set by the constructor or restored from Arguments in OnCreate; if it is still null,
        /// OnCreateView leaves the card at its layout defaults.
        /// </summary>
        BeanUser user;
        /// <summary>
        /// Static, so it is shared across instances and replaced on each NewInstance call;
        /// SetAvatar appends (id, bitmap) pairs to it.
        /// </summary>
        static List<KeyValuePair<string, Bitmap>> lst;
        MainActivity myActivity;
        /// <summary>
        /// Favourite state read when the view is created; Love chooses between remove and add from
        /// it and flips it on success.
        /// </summary>
        bool checkFav = false;

        public MultiPerFragment(BeanUser _user)
        {
            user = _user;
            Arguments = new Bundle();
            // Newtonsoft.Json serializes the user under the key "user", so the fragment can
            // rebuild it after the system re-creates it.
            Arguments.PutString("user", Newtonsoft.Json.JsonConvert.SerializeObject(_user));
        }

        public MultiPerFragment()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Deserializes only when the field is empty, which is the case after re-creation
            // through the parameterless constructor; an instance made by the other constructor
            // keeps its object.
            if (user == null && Arguments != null) user = Newtonsoft.Json.JsonConvert.DeserializeObject<BeanUser>(Arguments.GetString("user"));
        }

        /// <summary>
        /// Creates the card and makes the given list the shared avatar list for this class.
        /// </summary>
        internal static Android.Support.V4.App.Fragment NewInstance(BeanUser _user, List<KeyValuePair<string, Bitmap>> _lstIdAvatarD)
        {
            var MultiPerFragment = new MultiPerFragment(_user);
            lst = _lstIdAvatarD;
            return MultiPerFragment;
        }



        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.TKHT_ChonAndGui_MultiPer, null);

            myActivity = (MainActivity)Activity;

            ImageView imgAvatarConfirmM                             = view.FindViewById<ImageView>(Resource.Id.ImgAvatarConfirmM);
            ImageView imgSupAvatar                                  = view.FindViewById<ImageView>(Resource.Id.ImgSupAvatar);
            TextView lblNameWorkerM                                 = view.FindViewById<TextView>(Resource.Id.LblNameWorkerM);
            TextView lblRateIndexM                                  = view.FindViewById<TextView>(Resource.Id.LblRateIndexM);
            RatingBar ratingbarDetailM                              = view.FindViewById<RatingBar>(Resource.Id.ratingbarDetailM);
            // Disabled so the bar only displays the rating.
            ratingbarDetailM.Enabled                                = false;
            ImageView btnCountLoveM                                 = view.FindViewById<ImageView>(Resource.Id.btnCountLoveM);
            TextView lblCountLoveM                                  = view.FindViewById<TextView>(Resource.Id.LblCountLoveM);            
            
            btnCountLoveM.Click                                     += (s, vs) =>
            {                
                BtnCountLoveM_Click(btnCountLoveM, lblCountLoveM);                
            };            
            lblNameWorkerM.Click                                    += LblNameWorkerM_Click;

            
            if (user != null)
            {
                checkFav                                            = CmmDroidFunction.IsWorkerFavourite(user.ID);

                // Already on the UI thread in OnCreateView, so this block runs at once.
                myActivity.RunOnUiThread
                (
                    () =>
                    {
                        lblNameWorkerM.Text                         = user.FullName;                        
                        lblCountLoveM.Text                          = user.LoveCount.ToString();                        
                        // Halves the stored rate for display; for example, Rate 7 shows "3.5" and
                        // sets the bar to 3.5.
                        lblRateIndexM.Text                          = ((float)user.Rate / 2).ToString();
                        ratingbarDetailM.Rating                     = (float)user.Rate / 2;
                        if (checkFav)
                        {
                            // The nowork drawable marks a favourite and work marks a
                            // non-favourite, the same mapping Love applies.
                            btnCountLoveM.SetImageResource(Resource.Drawable.nowork);
                        }
                        else
                        {
                            btnCountLoveM.SetImageResource(Resource.Drawable.work);
                        }
                        

                        // Starts the avatar download; the view is returned before the image
                        // arrives.
                        SetAvatar(user.ID, imgAvatarConfirmM, imgSupAvatar);
                    }
                );
            }
                        
            return view;
        }



        /// <summary>
        /// Picks the dialog title from a fresh favourites lookup, while Love itself branches on the
        /// field checkFav. No does nothing, and Yes calls Love.
        /// </summary>
        private void BtnCountLoveM_Click(ImageView btn, TextView lbl)
        {
            bool checkFav = CmmDroidFunction.IsWorkerFavourite(user.ID);
            string msg = "";
            if (checkFav)
            {
                msg = CmmFunction.getTitle("WORKERINFO_LB_FAVORITEQES", "");
            }
            else
            {
                msg = CmmFunction.getTitle("WORKERINFO_LB_FAVORITEQES2", "");
            }
            AlertDialog.Builder mybuilder = new AlertDialog.Builder(this.Context);
            mybuilder.SetTitle(msg);
            mybuilder.SetNegativeButton(CmmFunction.getTitle("CMM_BUTTON_NO", ""), (senderAlert, args) => { });
            mybuilder.SetPositiveButton(CmmFunction.getTitle("MAIN_LB_YES", ""), (senderAlert, args) => { Love(btn, lbl); });
            mybuilder.Show();
        }

        /// <summary>
        /// Keeps the button disabled and the processing dialog shown for the whole call; the
        /// finally block undoes both on every exit.
        /// </summary>
        private async void Love(ImageView btn, TextView lbl)
        {
            try
            {
                btn.Enabled = false;
                try
                {
                    CmmDroidFunction.showProcessingDialog("", myActivity);
                    ProviderUser pro = new ProviderUser();
                    bool result = false;
                    // Remove path: finds the stored favourite row matching this worker and the
                    // signed-in user, then sends the first match to RemoveWokerFavourite. With no
                    // match, nothing is sent and nothing on screen changes.
                    if (checkFav)
                    {
                        BeanFavorite fav = new BeanFavorite();
                        fav.UserId = CmmVariable.sysConfig.UserId;
                        fav.FavoriteId = user.ID;

                        string exc = "SELECT * FROM BeanFavorite Where FavoriteId = ? And UserId = ?";
                        List<BeanFavorite> temp;
                        // The using block closes the database connection even if the query throws.
                        using (SQLiteConnection db = new SQLiteConnection(CmmVariable.M_DataPath, true))
                        {
                            temp = (List<BeanFavorite>)db.Query<BeanFavorite>(exc, user.ID, CmmVariable.sysConfig.UserId);
                        }
                        if (temp != null && temp.Count > 0)
                        {
                            // The server call runs off the UI thread, and the code resumes on the
                            // UI thread to update the label and icon.
                            await Task.Run(() =>
                            {
                                result = pro.RemoveWokerFavourite(temp[0]);
                            });

                            if (result)
                            {
                                checkFav = false;
                                // The count changes only locally, for example from 5 to 4.
                                user.LoveCount--;
                                lbl.Text = user.LoveCount.ToString();
                                btn.SetImageResource(Resource.Drawable.work);
                                return;
                            }
                            else
                            {
                                CmmDroidFunction.showDialog(Context
                                    , CmmFunction.getTitle("MAIN_ERROR_NOTICE", "")
                                    , CmmFunction.getTitle("TITLE_ERROR", ""));
                                return;
                            }



                        }


                    }
                    else
                    {
                        // Add path: copies the worker's ID, love count, rate and name into a new
                        // favourite for the signed-in user.
                        BeanFavorite fav = new BeanFavorite();
                        fav.UserId = CmmVariable.sysConfig.UserId;
                        fav.FavoriteId = user.ID;
                        fav.LoveCount = user.LoveCount;
                        fav.Rate = user.Rate;
                        fav.WorkerName = user.FullName;
                        await Task.Run(() =>
                        {
                            result = pro.AddWorkerFavourite(fav);
                        });
                        if (result)
                        {
                            checkFav = true;
                            bool check = CmmDroidFunction.IsWorkerFavourite(user.ID);
                            // A local increase only, for example from 5 to 6.
                            user.LoveCount++;
                            lbl.Text = user.LoveCount.ToString();
                            btn.SetImageResource(Resource.Drawable.nowork);
                            return;
                        }
                        else
                        {
                            CmmDroidFunction.showDialog(Context
                                , CmmFunction.getTitle("MAIN_ERROR_NOTICE", "")
                                , CmmFunction.getTitle("TITLE_ERROR", ""));
                        }



                    }
                }
                catch(Exception ex)
                {
                    CmmDroidFunction.showDialog(Context
                        , CmmFunction.getTitle("MAIN_ERROR_NOTICE", "")
                        , CmmFunction.getTitle("TITLE_ERROR", ""));
                    return;
                }
                finally
                {
                    btn.Enabled = true;
                    CmmDroidFunction.hideProcessingDialog();
                }
            }
            catch (Exception ex)
            {

            }
        }

        #region Xem chi tiết Worker
        /// <summary>
        /// Opens the full profile for this user under the tag "profileWorker"; exceptions are
        /// ignored.
        /// </summary>
        private void LblNameWorkerM_Click(object sender, EventArgs e)
        {
            try
            {
                ProfileWorkerFragment profileWorker = new ProfileWorkerFragment(user);
                myActivity.ShowFragment(myActivity.FragmentManager, profileWorker, "profileWorker", 0);
            }
            catch (Exception ex)
            {

            }
        }

        #region Set avatar
        /// <summary>
        /// Downloads Domain + "/Data/Users/" + id + "/avatar.jpg" to M_Avatar + "_" + id on a
        /// background thread with the authenticated client. On success, the file is decoded and cut
        /// to a rounded 120x110 bitmap. If the download fails, both image views keep their layout
        /// images.
        /// </summary>
        private async void SetAvatar(string iD, ImageView imgAvatarConfirmM, ImageView imgAvatarConfirmM2)
        {
            try
            {
                string urlImage = CmmVariable.sysConfig.Domain + "/Data/Users/" + iD + "/avatar.jpg";
                string avatarPath = CmmVariable.M_Avatar + "_" + iD;
                ProviderBase probase = new ProviderBase();
                bool result = false;
                await Task.Run(() =>
                {
                    result = probase.DownloadFile(urlImage, avatarPath, CmmVariable.M_AuthenticatedHttpClient);
                });
                if (result)
                {
                    Bitmap myBitmap = BitmapHelpers.getRoundedShape(BitmapFactory.DecodeFile(avatarPath), 120, 110);
                    KeyValuePair<string, Bitmap> pair = new KeyValuePair<string, Bitmap>(iD, myBitmap);
                    // Appended each time the view is created, so an id can appear in the shared
                    // list more than once.
                    lst.Add(pair);
                    myActivity.RunOnUiThread
                    (
                        () =>
                        {
                            // The same bitmap instance is set on both image views.
                            imgAvatarConfirmM2.SetImageBitmap(myBitmap);
                            imgAvatarConfirmM.SetImageBitmap(myBitmap);
                        }
                    );
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
        #endregion



    }
}
