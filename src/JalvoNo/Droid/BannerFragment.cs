/*
 * Shows one advertisement banner: the ad image is downloaded once into the advertise folder,
 * resized, saved back as a JPEG and displayed, and later views decode the saved file directly.
 * Tapping the image opens the ad's Url in a web view fragment through the hosting MainActivity.
 * The ad comes from the one-argument constructor or NewInstance; the parameterless constructor
 * leaves it null, so OnCreateView then fails inside its try block and returns the bare layout.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using System.Net.Http;

namespace JalvoNo.Droid
{
    public class BannerFragment : Android.Support.V4.App.Fragment
    {
        Alnefen.Bean.BeanAdvertisement adv { get; set; }
        int _resID;
        MainActivity myActivity;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        string activePath = string.Empty;
        public BannerFragment()
        {
        }
        public BannerFragment(Alnefen.Bean.BeanAdvertisement _adv)
        {
            adv = _adv;
        }
        internal static Android.Support.V4.App.Fragment NewInstance(Alnefen.Bean.BeanAdvertisement _adv)
        {
            return new BannerFragment(_adv);
        }
        public override View OnCreateView(LayoutInflater inflater,
                                          ViewGroup container,
                                          Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.banner, container, false);
            try
            {
                Alnefen.DataProvider.ProviderBase pro = new Alnefen.DataProvider.ProviderBase();
                myActivity = (MainActivity)this.Activity;
                // The image path's backslashes become forward slashes before it is appended to the
                // configured domain, so "img\a.jpg" yields domain + "img/a.jpg".
                string url = Alnefen.Class.CmmVariable.sysConfig.Domain + adv.Image.Replace('\\', '/');
                ImageView image = view.FindViewById<ImageView>(Resource.Id.banner);
                image.Click += (a, b) =>
                {
                    JalvoNo.Droid.Code.Fragment.MenuWebViewFragment fragment = new JalvoNo.Droid.Code.Fragment.MenuWebViewFragment(adv.Url, "Chương trình khuyến mại");
                    myActivity.ShowFragment(myActivity.FragmentManager, fragment, "Chossen");
                };

                bool res = true;
                string imgName = System.IO.Path.GetFileName(url);
                // The cache file is named after the URL's last segment, so two ads whose images
                // share a file name share one cached file.
                string fileImg = System.IO.Path.Combine(Alnefen.Class.CmmVariable.M_Folder_Advertise, imgName);
                // activePath stops this instance from downloading the same path a second time
                // while the file does not exist yet.
                if (!System.IO.File.Exists(fileImg) && fileImg != activePath)
                {
                    activePath = fileImg;                    
                    res = pro.DownloadFile(url, fileImg, Alnefen.Class.CmmVariable.M_AuthenticatedHttpClient);
                    Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeFile(fileImg);

                    var result = JalvoNo.Droid.Code.Class.BitmapHelpers.LoadAndResizeBitmap(fileImg, 500, 260);
                    
                    // FileMode.Create truncates the downloaded file and replaces it with the
                    // resized bitmap at JPEG quality 90, so later views take the else branch.
                    using (System.IO.FileStream filestrem = new System.IO.FileStream(fileImg, System.IO.FileMode.Create))
                    {
                        result.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 90, filestrem);
                        filestrem.Close();
                    }
                    // The image is shown only when the download reported success, although the
                    // file has already been decoded and rewritten by this point.
                    if (res)
                    {
                        image.SetImageBitmap(result);
                    }
                }
                else
                {
                    Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeFile(fileImg);
                    image.SetImageBitmap(bitmap);
                }
                return view;
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "", ex.ToString());
                return view;
            }
        }
    }
}
