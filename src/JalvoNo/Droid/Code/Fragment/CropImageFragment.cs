/*
 * Lets the user crop a photo before sending a service request. The image comes from a file path or
 * a content Uri and is shown in a CropImageView with a centered HighlightView as the crop box; the
 * user can rotate it or reload it. Tapping the next button saves the boxed area as a PNG and opens
 * SendServiceFragment with the saved path and the service category. The luu flag records whether
 * the current crop was already saved, so a second tap navigates without saving again. OnPause
 * clears the flag and recycles myBitmap, and OnResume reloads the image and crop box when the
 * bitmap was recycled.
 */
using System;


using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Threading.Tasks;
using Android.Graphics;
using System.IO;
using JalvoNo.Droid.Code.Class;
using Alnefen.Droid.Code.Class;
using Uri = Android.Net.Uri;
using System.Web;
using Android.Net;
using Android.Content;
using Alnefen.Class;
using Alnefen.Bean;
using Android.Provider;

namespace JalvoNo.Droid.Code.Fragment
{
    public class CropImageFragment : Android.App.Fragment
    {

        MainActivity mainAct;
        View _rootView;
        /// <summary>
        /// Working bitmap that the crop box and Luu read from; it is recycled on pause and when the
        /// view is destroyed, and rebuilt by SetImage.
        /// </summary>
        Bitmap myBitmap;
        LayoutInflater _inflater;
        Android.Net.Uri realPathUri;
        /// <summary>
        /// Source file path, and also where Luu writes the cropped PNG, so after a save it points
        /// at the cropped result. It stays empty for a Uri source until Luu picks a cache file
        /// name.
        /// </summary>
        string realPath = "";
        CropImageView img_hinh;
        ImageView img_qua;
        ImageView img_info;
        LinearLayout linear_takephoto;
        LinearLayout linear_refesh;
        LinearLayout linear_xoay;
        LinearLayout linear_luu;
        Button btn_tieptheo;
        RelativeLayout relative_back;
        TextView tv_title;
        /// <summary>
        /// Output size and aspect ratio for the crop; zero values mean no fixed output size and a
        /// free-form box.
        /// </summary>
        int outputX;
        int outputY;
        int aspectX;
        int aspectY;
        BeanServiceCategory beanServiceCategory;
        /// <summary>
        /// Chooses in Luu between scaling the crop to outputX by outputY and centring it on a
        /// canvas of that size.
        /// </summary>
        bool scale;
        bool scaleUp = true;
        /// <summary>
        /// Holds 0 until the current crop is saved, then 1; Btn_tieptheo_Click uses it to skip a
        /// second save.
        /// </summary>
        int luu=0;
        int next=0;
        /// <summary>
        /// The crop box currently attached to img_hinh. addHighlightView replaces it on each run,
        /// and Luu reads its CropRect.
        /// </summary>
        public HighlightView Crop { get; set; }
        public bool Saving { get; set; }
        public CropImageFragment(string dataDir, BeanServiceCategory beanServiceCategory)
        {
            this.realPath = dataDir;
            this.beanServiceCategory = beanServiceCategory;
        }
        /// <summary>
        /// Takes a content Uri; SetImage reads from the Uri whenever one is set.
        /// </summary>
        public CropImageFragment(Android.Net.Uri dataDir, BeanServiceCategory beanServiceCategory)
        {
            this.realPathUri = dataDir;
            this.beanServiceCategory = beanServiceCategory;
        }
        public CropImageFragment()
        {
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override void OnDestroyView()
        {

            base.OnDestroyView();
            if (myBitmap != null)
            {
                 myBitmap.Recycle();
            }
            

        }
        /// <summary>
        /// Recycling frees the bitmap while the screen is hidden. Resetting luu makes the next tap
        /// save the crop again rather than reuse the earlier file.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            if (myBitmap!=null)
            {
                myBitmap.Recycle();
                
            }
            luu = 0;
        }
        public override void OnResume()
        {
            base.OnResume();
            // Reloads only after OnPause recycled the bitmap; a null bitmap is left alone.
            if (myBitmap != null && myBitmap.IsRecycled)
            {
                SetImage();
                addHighlightView();
            }
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            realPathUri = null;
            realPath = "";
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                mainAct = (MainActivity)Activity;
                _inflater = inflater;
                _rootView = inflater.Inflate(Resource.Layout.fm_crop, null);
                img_hinh = _rootView.FindViewById<CropImageView>(Resource.Id.crop_hinh);
                img_qua = _rootView.FindViewById<ImageView>(Resource.Id.crop_huy);
                relative_back = _rootView.FindViewById<RelativeLayout>(Resource.Id.back);
                relative_back.Click += Back;
                // img_info is looked up with the same id as img_qua, so the help handler is
                // attached to that view.
                img_info = _rootView.FindViewById<ImageView>(Resource.Id.crop_huy);
                linear_refesh = _rootView.FindViewById<LinearLayout>(Resource.Id.crop_refesh);
                linear_refesh.Click += refesh;
                linear_xoay = _rootView.FindViewById<LinearLayout>(Resource.Id.crop_xoay);
                linear_xoay.Click += Xoay;
                btn_tieptheo = _rootView.FindViewById<Button>(Resource.Id.crop_button);
                btn_tieptheo.Click += Btn_tieptheo_Click;
                img_info.Click += Web;
               
                
                
                // SetImage must run before addHighlightView, because the crop box is sized from
                // myBitmap.
                SetImage();
                addHighlightView();

                return _rootView;
            }
            catch (Exception ex)
            {
                // On any failure the partly set-up view is still returned, or null if inflation
                // itself failed.
                return _rootView;
            }

        }

        /// <summary>
        /// Opens a help page under the configured domain through an ACTION_VIEW intent.
        /// </summary>
        private void Web(object sender, EventArgs e)
        {
            try
            {

                string url = CmmVariable.sysConfig.Domain + "/giasu/huongdan/";
                var uri = Android.Net.Uri.Parse(url);
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Copies the area under the crop box from myBitmap into a new bitmap of the same size and
        /// optionally resizes it. It then writes the result as PNG on a worker thread and, on the
        /// first successful save since luu was cleared, opens SendServiceFragment with the file
        /// path.
        /// </summary>
        private async void Luu(object sender, EventArgs e)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", Activity, false);
                Bitmap croppedImage;
                Rect r = Crop.CropRect;

                int width = r.Width();
                int height = r.Height();
              
                // RGB565 has no alpha channel, so transparent areas of the source come out opaque.
                croppedImage = Bitmap.CreateBitmap(width, height, Bitmap.Config.Rgb565);

                Canvas canvas = new Canvas(croppedImage);
                Rect dstRect = new Rect(0, 0, width, height);
                canvas.DrawBitmap(myBitmap, r, dstRect, null);

                // If the output is required to a specific size then scale or fill.
                if ((outputX != 0) && (outputY != 0))
                {
                    if (scale)
                    {
                         //Scale the image to the required dimensions.
                        Bitmap old = croppedImage;
                        // Util.transform may return the same bitmap, so the old one is recycled
                        // only when a different one comes back.
                        croppedImage = Util.transform(new Matrix() , croppedImage, outputX, outputY, scaleUp);
                        if (old != croppedImage)
                        {
                            old.Recycle();
                        }
                    }
                    else
                    {
                        int width1 = outputX;
                        int height1 = outputY;
                        Bitmap canvasBitmap = Bitmap.CreateBitmap(width1, height1, Bitmap.Config.Rgb565);
                        Canvas canvas2 = new Canvas(canvasBitmap);
                        Rect rscratch = Crop.CropRect;
                        Rect drawRect = new Rect(0, 0, width1, height1);

                        // A 600x400 crop into a 300x300 output gives dx 150 and dy 50, so the
                        // source is trimmed to its central 300x300 and drawn unscaled. A 200x200
                        // crop gives dx -50, so the source stays whole and is drawn centered with
                        // a 50-pixel border.
                        float dx = (rscratch.Width() - drawRect.Width()) / 2;
                        float dy = (rscratch.Height() - drawRect.Height()) / 2;
                        rscratch.Inset((int)System.Math.Max(0, dx), (int)System.Math.Max(0, dy));

                        drawRect.Inset((int)System.Math.Max(0, -dx), (int)System.Math.Max(0, -dy));

                        // Draw the cropped bitmap in the center
                        canvas2.DrawBitmap(myBitmap, rscratch, drawRect, null);

                        // Release the old `croppedImage`
                        croppedImage.Recycle();

                        // Save the scaled image in `croppedImage`
                        croppedImage = canvasBitmap;
                    }
                }

                try
                {
                    var tam = false;
                    // With no source path, as for a Uri source, the crop goes to a new cache file
                    // named from the current tick count; otherwise it overwrites the source file.
                    if (string.IsNullOrEmpty(realPath.Trim()))
                    {
                        realPath = System.IO.Path.Combine(Activity.CacheDir.AbsolutePath, "crop_" + DateTime.Now.Ticks + ".png");
                    }
                    await Task.Run(() =>
                    {
                        using(var stream = new FileStream(realPath, FileMode.Create))  
                        {

                            // Writes PNG at quality 100. When Compress returns false, a toast is
                            // shown and luu stays unchanged.
                            tam = croppedImage.Compress(Bitmap.CompressFormat.Png, 100, stream);  
                            if (!tam)
                            {
                                // UI work from inside Task.Run is posted back to the UI thread
                                // with RunOnUiThread.
                                mainAct.RunOnUiThread(() =>
                                {
                                    CmmDroidFunction.hideProcessingDialog();
                                    Android.Widget.Toast.MakeText(mainAct, "Thao tác không thực hiện được, vui lòng thử lại sau. Xin cảm ơn.", ToastLength.Long).Show();
                                });
                            }
                            if (tam)
                            {
                                mainAct.RunOnUiThread(() =>
                                {
                                    CmmDroidFunction.hideProcessingDialog();
                                    // Navigates only while luu is 0, so a save that finishes after
                                    // luu was already set does not push a second
                                    // SendServiceFragment.
                                    if (luu == 0)
                                    {
                                        SendServiceFragment fragment = new SendServiceFragment(beanServiceCategory, realPath);
                                        mainAct.ShowFragment(FragmentManager, fragment, "sendservice", 0);
                                    }
                                    luu = 1;
                                    croppedImage.Recycle();
                                   
                                });
                                
                            }
                        }
                     

                    });
                    return;
                   
                }
                catch (Exception ex)
                {
                    // File or encoding errors are logged, and the dialog is closed before the
                    // toast appears.
                    CmmFunction.logErr(ex, "CropImageFragment - Luu", "");
                    mainAct.RunOnUiThread(() =>
                    {
                        CmmDroidFunction.hideProcessingDialog();
                        Android.Widget.Toast.MakeText(mainAct, "Thao tác không thực hiện được, vui lòng thử lại sau. Xin cảm ơn.", ToastLength.Long).Show();
                    });
                    return;
                }

            }
            catch (Exception ex)
            {
                // Earlier failures, for example while Crop is still null, only close the dialog.
                mainAct.RunOnUiThread(() =>
                {
                    CmmDroidFunction.hideProcessingDialog();
                });
                return;
            }
        }

        /// <summary>
        /// Rotates the working bitmap by -90 degrees on each tap and puts it into the view with its
        /// base matrix reset. It then rebuilds the crop box, because the box is sized from the new
        /// bitmap.
        /// </summary>
        private void Xoay(object sender, EventArgs e)
        {
            try
            {
                myBitmap = JalvoNo.Droid.Code.Class.Util.rotateImage(myBitmap, -90);

                RotateBitmap rotateBitmap = new RotateBitmap(myBitmap);
                img_hinh.SetImageRotateBitmapResetBase(rotateBitmap, true);
                addHighlightView();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Replaces any existing crop box with a new, focused, centered one sized from myBitmap;
        /// with no bitmap it only shows a toast.
        /// </summary>
        private void addHighlightView()
        {
            try
            {
                Crop = new HighlightView(img_hinh);
                int width = 0, height = 0;
                if (myBitmap != null)
                {
                    width = myBitmap.Width;
                    height = myBitmap.Height;
                }


                if (myBitmap != null)
                {

                    Rect imageRect = new Rect(0, 0, width, height);

                    // Make the default size about 4/5 of the width or height
                    int cropWidth = (int)((System.Math.Min(width, height)) * 4 / 5);
                    int cropHeight = cropWidth;

                    // With a fixed aspect ratio the longer side keeps its size and the other
                    // shrinks: an aspect of 4:3 gives a height of 614*3/4 = 460.
                    if (aspectX != 0 && aspectY != 0)
                    {
                        if (aspectX > aspectY)
                        {
                            cropHeight = cropWidth * aspectY / aspectX;
                        }
                        else
                        {
                            cropWidth = cropHeight * aspectX / aspectY;
                        }
                    }

                    int x = (width - cropWidth) / 2;
                    int y = (height - cropHeight) / 2;

                    RectF cropRect = new RectF(x, y, x + cropWidth, y + cropHeight);
                    // The last argument says whether both aspect values are nonzero.
                    Crop.Setup(img_hinh.ImageMatrix, imageRect, cropRect, aspectX != 0 && aspectY != 0);

                    img_hinh.ClearHighlightViews();
                    Crop.Focused = true;
                    img_hinh.AddHighlightView(Crop);
                }
                else
                {
                    Android.Widget.Toast.MakeText(mainAct, "Thao tác không thực hiện được, vui lòng thử lại sau. Xin cảm ơn.", ToastLength.Long).Show();
                }
            }
            catch (System.Exception ex)
            {
                Android.Widget.Toast.MakeText(mainAct, "Thao tác không thực hiện được, vui lòng thử lại sau. Xin cảm ơn.", ToastLength.Long).Show();
                CmmFunction.logErr(ex, "CropImageFragment - addHighlightView", "");
            }

        }


        private void Back(object sender, EventArgs e)
        {
            mainAct.BackFragment(null);
        }

        /// <summary>
        /// The first tap saves through Luu, which is not awaited. Once luu is 1, the tap opens
        /// SendServiceFragment with the already saved realPath.
        /// </summary>
        private void Btn_tieptheo_Click(object sender, EventArgs e)
        {
            if (luu==0)
            {
                Luu(null, null);
               
            }
            else
            {
                SendServiceFragment fragment = new SendServiceFragment(beanServiceCategory,realPath);
                mainAct.ShowFragment(FragmentManager, fragment, "sendservice", 0);
            }
        }

        /// <summary>
        /// Discards the current bitmap and any rotation, reloads from the source and adds a fresh
        /// crop box. After a save, realPath points at the cropped file, so a path-based reload
        /// shows the crop.
        /// </summary>
        private void refesh(object sender, EventArgs e)
        {
            try
            {
                if (myBitmap!=null)
                {
                    myBitmap.Recycle();
                }
                myBitmap = null;
                SetImage();
                addHighlightView();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Loads myBitmap from realPath when no Uri is set, or through MediaStore when one is;
        /// exceptions are ignored.
        /// </summary>
        private void SetImage()
        {
            try
            {
                if (realPathUri == null && !string.IsNullOrEmpty(realPath.Trim()))
                {

                    Bitmap bitmap2 = BitmapFactory.DecodeFile(realPath);
                    // Portrait files are scaled to 768x1024; others are scaled to 1024x768 and
                    // then rotated by 90 degrees.
                    if (bitmap2.Height >bitmap2.Width)
                    {
                        int newHeight = 1024;
                        int newWidth = 768;
                        myBitmap = Bitmap.CreateScaledBitmap(bitmap2, newWidth, newHeight, true);
                        // The full-size decode is recycled as soon as the scaled copy exists.
                        bitmap2.Recycle();
                        img_hinh.SetImageBitmap(myBitmap);

                    }
                    else
                    {
                        int newHeight2 = 768;
                        int newWidth2 = 1024;
                        myBitmap = Bitmap.CreateScaledBitmap(bitmap2, newWidth2, newHeight2, true);

                        bitmap2.Recycle();

                        myBitmap = Util.rotateImage(myBitmap, 90);

                        img_hinh.SetImageBitmap(myBitmap);
                    }



                    
                }

                if (realPathUri!=null)
                {
                    // For a Uri source, myBitmap, which Luu crops from, is read through
                    // MediaStore, while the view shows the Uri directly.
                    myBitmap = MediaStore.Images.Media.GetBitmap(_rootView.Context.ContentResolver, realPathUri); 
                    img_hinh.SetImageURI(realPathUri);


                }

            }
            catch (Exception ex)
            {

            }
        }
    }
}
