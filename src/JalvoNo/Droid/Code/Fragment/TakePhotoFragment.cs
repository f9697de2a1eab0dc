/*
 * Runs a camera screen where a picture comes either from the live camera or from the gallery. Both
 * paths end up as a JPEG file in Pictures/CameraApp that is handed to CropImageFragment.
 * OnCreateView builds the UI, creates the picture directory, adds the nested Preview view and
 * records the back-facing camera index. OnResume opens the camera and gives it to Preview, which
 * sizes and starts the preview through its surface callbacks; OnPause releases it again. A capture
 * click ends in OnPictureTaken, and a gallery pick ends in OnActivityResult, which resolves a file
 * path through MediaStore before copying the bytes.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Hardware;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Java.IO;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.Droid.Code.Class;
using System;
using System.Collections.Generic;
using System.Text;
using static Android.Hardware.Camera;

namespace JalvoNo.Droid.Code.Fragment
{
    public class TakePhotoFragment : Android.App.Fragment , Android.Hardware.Camera.IPictureCallback, Android.Hardware.Camera.IPreviewCallback, IShutterCallback
    {
        #region variable

        private string PICTURE_FILENAME = "picture.jpg";
        /// <summary>
        /// Request code sent with the gallery chooser and matched again in OnActivityResult.
        /// </summary>
        private int ChoosePictureRequestCode = 222;
        private MainActivity mainAct;
        private View _rootView;
        private LayoutInflater _inflater;
        /// <summary>
        /// Non-null only between OnResume and OnPause; TakeAPicture and Preview use it in that
        /// window.
        /// </summary>
        private Android.Hardware.Camera mCamera;
        private int numberOfCameras;
        private int cameraCurrentlyLocked;
        private Preview mPreview;
        /// <summary>
        /// Ends up as the last back-facing index found, or 0 when none is found.
        /// </summary>
        private int defaultCameraId;
        private FrameLayout frameLayout;
        private ImageView btn_capture;
        /// <summary>
        /// Directory created by CreateDirectoryForPictures; both save paths build their output
        /// files inside it.
        /// </summary>
        private Java.IO.File file;
        /// <summary>
        /// Holds the file most recently written by OnPictureTaken or OnActivityResult.
        /// </summary>
        private Java.IO.File dataDir;
        /// <summary>
        /// Passed through unchanged to CropImageFragment; it is null when the parameterless
        /// constructor was used.
        /// </summary>
        private BeanServiceCategory beanServiceCategory;
        private LinearLayout linear_call,linear_choosepicture;
     
        private string realPath;
        private RelativeLayout relative_back;
        private TextView tv_title;
        private ImageView img_info;
        #endregion

        /// <summary>
        /// A public no-argument constructor is what Android uses to recreate a fragment;
        /// beanServiceCategory stays null in that case.
        /// </summary>
        public TakePhotoFragment()
        {
        }

        public TakePhotoFragment(BeanServiceCategory beanServiceCategory)
        {
            this.beanServiceCategory = beanServiceCategory;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                mainAct = (MainActivity)base.Activity;
                _inflater = inflater;
                _rootView = inflater.Inflate(Resource.Layout.TakePhotoFragment, null);
                linear_call = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_call);
                linear_choosepicture = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_choose);
                relative_back = _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_back);
                img_info = _rootView.FindViewById<ImageView>(Resource.Id.img_info);
                tv_title = _rootView.FindViewById<TextView>(Resource.Id.tv_title);
                // Must run before any save, because OnPictureTaken and OnActivityResult build
                // their paths from the file field set here.
                CreateDirectoryForPictures();
                frameLayout = _rootView.FindViewById<FrameLayout>(Resource.Id.cameraPreview);

                btn_capture = _rootView.FindViewById<ImageView>(Resource.Id.button_capture);//image transparent to control camera
                // Preview starts without a camera; OnResume assigns one through PreviewCamera.
                mPreview = new Preview(mainAct, frameLayout);
                frameLayout.AddView(mPreview);

                btn_capture.Click += TakeAPicture;
                linear_choosepicture.Click += ChoosePicture;
                linear_call.Click += Phone;
                relative_back.Click += Back;
                img_info.Click += Web;
                //will open rear cam by default
                numberOfCameras = Android.Hardware.Camera.NumberOfCameras;
                // Example: with camera 0 back-facing and camera 1 front-facing, defaultCameraId
                // ends as 0.
                CameraInfo cameraInfo = new CameraInfo();
                for (int i = 0; i < numberOfCameras; i++)
                {
                    Android.Hardware.Camera.GetCameraInfo(i, cameraInfo);
                    if (cameraInfo.Facing == Android.Hardware.CameraFacing.Back)
                    {
                        defaultCameraId = i;
                    }
                }
            }
            catch (Exception e)
            { }

            // Any exception above is swallowed, so the view may be returned partly wired, or null
            // if inflation failed.
            return _rootView;
        }

        private void Web(object sender, EventArgs e)
        {
            try
            {
                // Builds the help page URL from the configured Domain; any failure, such as no
                // activity to handle the intent, is swallowed.
                String url = CmmVariable.sysConfig.Domain + "/giasu/huongdan/";
                Android.Net.Uri uri = Android.Net.Uri.Parse(url);
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }
            catch (Exception)
            {

            }
           
        }

       

        private void Back(object sender, EventArgs e)
        {
            mainAct.BackFragment(null);
        }

        private void Phone(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Mở thư viện ảnh để chọn ảnh
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChoosePicture(object sender, EventArgs e)
        {
            // Requests any image through ACTION_GET_CONTENT inside a chooser; the result comes
            // back to OnActivityResult with code 222.
            Intent intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), ChoosePictureRequestCode);
        }

        public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only this request code with non-null data is handled; resultCode is passed on to
            // getRealPathFromURI but not tested here.
            if (requestCode == ChoosePictureRequestCode && data != null)
            {
                realPath = getRealPathFromURI(requestCode, resultCode, data);
                // A null or empty path, from a failed lookup or an empty cursor, ends the handling
                // with no file written.
                if (string.IsNullOrEmpty(realPath))
                {
                    return;
                }
                byte[] surfaceData = null;
                try
                {
                    // A read failure leaves surfaceData null, so the copy and the crop screen
                    // below are skipped.
                    surfaceData = System.IO.File.ReadAllBytes(realPath);
                }
                catch (Exception ex)
                {
                    System.Console.Out.WriteLine(ex.Message);
                }
                FileOutputStream outStream = null;
                // The name is two digits each for day, month, hour, minute and second plus a
                // four-digit year, so two saves within the same second share a name.
                // FileOutputStream then overwrites the earlier file.
                string filename = string.Format(DateTime.Now.ToString("ddMMyyyyHHmmss") + ".jpg");
                dataDir = new Java.IO.File(file, filename);
                var photopath = System.IO.Path.Combine(file.ToString(), filename);
                if (surfaceData != null)
                {
                    try
                    {
                        outStream = new FileOutputStream(dataDir);
                        outStream.Write(surfaceData);
                        // Closing before the Exists check flushes the data; the finally block
                        // closes the stream when Write throws first.
                        outStream.Close();
                        if (dataDir.Exists())
                        {
                            // The crop screen gets the absolute path of the copy, not the original
                            // gallery path.
                            CropImageFragment fragment = new CropImageFragment(dataDir.AbsolutePath, beanServiceCategory);
                            mainAct.ShowFragment(this.FragmentManager, fragment, "cropimage", 0);
                            surfaceData = null;
                        }
                    }
                    catch (FileNotFoundException e)
                    {
                        System.Console.Out.WriteLine(e.Message);
                    }
                    catch (IOException ioe)
                    {
                        System.Console.Out.WriteLine(ioe.Message);
                    }
                    finally
                    {
                        if (outStream != null)
                        {
                            try { outStream.Close(); } catch (IOException) { }
                        }
                    }
                }
            }
        }

        //Get path
        /// <summary>
        /// Get Real path of file Image
        /// </summary>
        /// <param name="workerAuthenInfoFragment"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private string GetRealPathFromURI_API19(TakePhotoFragment workerAuthenInfoFragment, Android.Net.Uri data)
        {
            string filePath = "";
            // URIs that are not document URIs fall back to the CursorLoader lookup.
            if (!DocumentsContract.IsDocumentUri(workerAuthenInfoFragment._rootView.Context, data))
            {
                return GetRealPathFromURI_API11to18(workerAuthenInfoFragment, data);
            }
            string wholeID = DocumentsContract.GetDocumentId(data);
            // A document id like "image:42" yields "42", which is matched against the MediaStore
            // image _ID. An id without ':' throws, and getRealPathFromURI returns null for it.
            string id = wholeID.Split(':')[1];
            string[] column = { MediaStore.Images.ImageColumns.Data };
            string sel = MediaStore.Images.Media.InterfaceConsts.Id + "=?";
            var cursor = workerAuthenInfoFragment._rootView.Context.ContentResolver.Query(
                MediaStore.Images.Media.ExternalContentUri, column, sel, new string[] { id }, null);

            int columnIndex = cursor.GetColumnIndex(column[0]);

            // An empty cursor leaves filePath as "", which OnActivityResult treats the same as no
            // path.
            if (cursor.MoveToFirst())
            {
                filePath = cursor.GetString(columnIndex);
            }
            cursor.Close();
            return filePath;
        }

        private string GetRealPathFromURI_API11to18(TakePhotoFragment workerAuthenInfoFragment, Android.Net.Uri data)
        {
            string[] proj = { MediaStore.Images.Media.InterfaceConsts.Data };
            string result = null;

            CursorLoader cursorLoader = new CursorLoader(workerAuthenInfoFragment._rootView.Context, data, proj, null, null, null);
            // LoadInBackground runs the query synchronously on the calling thread.
            var cursor = (ICursor)cursorLoader.LoadInBackground();

            if (cursor != null)
            {
                int column_index = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
                cursor.MoveToFirst();
                result = cursor.GetString(column_index);
                cursor.Close();
            }
            return result;
        }

        private string GetRealPathFromURI_BelowAPI11(TakePhotoFragment workerAuthenInfoFragment, Android.Net.Uri data)
        {
            string[] proj = { MediaStore.Images.Media.InterfaceConsts.Data };
            // Queries the content URI directly and reads the data column of the first row.
            var cursor = workerAuthenInfoFragment._rootView.Context.ContentResolver.Query(data, proj, null, null, null);
            int column_index = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
            cursor.MoveToFirst();
            return cursor.GetString(column_index);
        }

        /// <summary>
        /// Chooses the lookup by SDK level: below 11, 11 to 18, or 19 and above. Any exception is
        /// logged and turns into a null result.
        /// </summary>
        public string getRealPathFromURI(int reqCode, Result resultCode, Intent data)
        {
            try
            {
                string filePath;
                if ((int)Build.VERSION.SdkInt < 11)
                {
                    filePath = GetRealPathFromURI_BelowAPI11(this, data.Data);
                }
                else if ((int)Build.VERSION.SdkInt < 19)
                {
                    filePath = GetRealPathFromURI_API11to18(this, data.Data);
                }
                else
                {
                    filePath = GetRealPathFromURI_API19(this, data.Data);
                }
                return filePath;
            }
            catch (Exception e)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "getRealPathFromURI", e.ToString());
            }

            return null;
        }

        /// <summary>
        /// Performs the same MediaStore _ID lookup as the API 19 path, without the document-URI
        /// check, and returns null on any exception.
        /// </summary>
        private string GetLink(Android.Net.Uri data)
        {
            try
            {
                string filePath = "";
                var wholeID = DocumentsContract.GetDocumentId(data);
                var id = wholeID.Split(':')[1];
                string[] column = { MediaStore.Images.Media.InterfaceConsts.Data };
                string sel = MediaStore.Images.Media.InterfaceConsts.Id + "=?";
                var cursor = _rootView.Context.ContentResolver.Query(MediaStore.Images.Media.ExternalContentUri, column, sel, new string[] { id }, null);

                int columnIndex = cursor.GetColumnIndex(column[0]);

                if (cursor.MoveToFirst())
                {
                    filePath = cursor.GetString(columnIndex);
                }
                cursor.Close();
                return filePath;

            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Needs the camera opened in OnResume. The fragment is registered as shutter, raw and JPEG
        /// callback, so OnPictureTaken can run for the raw stage and again for the JPEG stage.
        /// </summary>
        private void TakeAPicture(object sender, EventArgs eventArgs)
        {
            Android.Hardware.Camera.Parameters p = mCamera.GetParameters();
            p.PictureFormat = Android.Graphics.ImageFormatType.Jpeg;
            mCamera.SetParameters(p);
            mCamera.TakePicture(this, this, this);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Open() with no argument opens the first back-facing camera; defaultCameraId is only
            // copied into cameraCurrentlyLocked.
            mCamera = Android.Hardware.Camera.Open();
            cameraCurrentlyLocked = defaultCameraId;
            // The setter reads the supported preview sizes and requests layout, so OnMeasure can
            // pick mPreviewSize before SurfaceChanged uses it.
            mPreview.PreviewCamera = mCamera;
            // Rotates the preview by 90 degrees for portrait display.
            mCamera.SetDisplayOrientation(90);
        }

        public override void OnPause()
        {
            base.OnPause();
            // Preview drops its reference before Release, so its surface callbacks see null rather
            // than a released camera.
            if (mCamera != null)
            {
                mPreview.PreviewCamera = null;
                mCamera.Release();
                mCamera = null;
                dataDir = null;
            }
            realPath = "";
        }

        public void OnPictureTaken(byte[] data, Android.Hardware.Camera camera)
        {
            FileOutputStream outStream = null;
            // Uses the same timestamp naming and directory as the gallery path.
            string filename = string.Format(DateTime.Now.ToString("ddMMyyyyHHmmss") + ".jpg");
            dataDir = new Java.IO.File(file, filename);
            var photopath = System.IO.Path.Combine(file.ToString(), filename);
            // The raw-stage callback often has null data, and this check skips it so only JPEG
            // bytes are written.
            if (data != null)
            {
                try
                {
                    outStream = new FileOutputStream(dataDir);
                    outStream.Write(data);
                    outStream.Close();
                    if (dataDir.Exists())
                    {
                        CropImageFragment fragment = new CropImageFragment(dataDir.AbsolutePath, beanServiceCategory);
                        mainAct.ShowFragment(this.FragmentManager, fragment, "cropimage", 0);
                    }
                }
                catch (FileNotFoundException e)
                {
                    System.Console.Out.WriteLine(e.Message);
                }
                catch (IOException ioe)
                {
                    System.Console.Out.WriteLine(ioe.Message);
                }
                finally
                {
                    if (outStream != null)
                    {
                        try { outStream.Close(); } catch (IOException) { }
                    }
                }
            }
        }

        /// <summary>
        /// Targets the public Pictures directory plus "CameraApp". Mkdirs also creates missing
        /// parents; an exception leaves file unset and is only logged.
        /// </summary>
        private void CreateDirectoryForPictures()
        {
            try
            {
                file = new Java.IO.File(
                    Android.OS.Environment.GetExternalStoragePublicDirectory(
                        Android.OS.Environment.DirectoryPictures), "CameraApp");
                if (!file.Exists())
                {
                    file.Mkdirs();
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi khi tạo thư mục lưu ảnh acceptQuestion", "");
            }
        }

        /// <summary>
        /// Required by IPreviewCallback; no per-frame work is done.
        /// </summary>
        public void OnPreviewFrame(byte[] data, Android.Hardware.Camera camera)
        {
        }

        /// <summary>
        /// Required by IShutterCallback; nothing happens at the shutter moment.
        /// </summary>
        public void OnShutter()
        {
        }

        /// <summary>
        /// A ViewGroup that holds one SurfaceView. It picks a preview size from the camera's
        /// supported sizes during measure, and through its surface callbacks it attaches, starts
        /// and stops the camera preview.
        /// </summary>
        public class Preview : ViewGroup, ISurfaceHolderCallback
        {
            private FrameLayout f;
            private SurfaceView mSurfaceView;
            private ISurfaceHolder mHolder;
            private Camera.Size mPreviewSize;
            private IList<Camera.Size> mSupportedPreviewSizes;
            private Android.Hardware.Camera _camera;

            private string TAG = "Preview";

            public Preview(Context context, FrameLayout f)
                : base(context)
            {
                this.f = f;
                mSurfaceView = new SurfaceView(context);
                AddView(mSurfaceView);
                // Install a SurfaceHolder.Callback so we get notified when the
                // underlying surface is created and destroyed.
                mHolder = mSurfaceView.Holder;
                mHolder.AddCallback(this);
                // PushBuffers is needed for camera preview on very old API levels and is ignored
                // on newer ones.
                mHolder.SetType(SurfaceType.PushBuffers);
            }

            /// <summary>
            /// Assigning null keeps the previously read size list and does not request layout.
            /// </summary>
            public Android.Hardware.Camera PreviewCamera {
                get
                {
                    return _camera;
                }
                set
                {
                    _camera = value;
                    if (_camera != null)
                    {
                        mSupportedPreviewSizes = PreviewCamera.GetParameters().SupportedPreviewSizes;
                        RequestLayout();
                    }
                }
            }

            /// <summary>
            /// Sets the preview display before the parameters and relies on mPreviewSize already
            /// being chosen by OnMeasure.
            /// </summary>
            public void SwitchCamera(Android.Hardware.Camera camera)
            {
                PreviewCamera = camera;
                try
                {
                    camera.SetPreviewDisplay(mHolder);
                }
                catch (Java.IO.IOException exception)
                {
                    Android.Util.Log.Error(TAG, "IOException caused by setPreviewDisplay()", exception);
                }
                Camera.Parameters parameters = camera.GetParameters();
                parameters.SetPreviewSize(mPreviewSize.Width, mPreviewSize.Height);
                RequestLayout();
                camera.SetParameters(parameters);
            }

            protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            {
                // We purposely disregard child measurements because act as a
                // wrapper to a SurfaceView that centers the camera preview instead
                // of stretching it.
                int width = ResolveSize(SuggestedMinimumWidth, widthMeasureSpec);
                int height = ResolveSize(SuggestedMinimumHeight, heightMeasureSpec);
                // The measured size ignores the SurfaceView child and takes whatever the parent's
                // measure specs allow.
                SetMeasuredDimension(width, height);

                if (mSupportedPreviewSizes != null)
                {
                    mPreviewSize = GetOptimalPreviewSize(mSupportedPreviewSizes, width, height);
                }
            }

            protected override void OnLayout(bool changed, int l, int t, int r, int b)
            {
                // The first child, the SurfaceView, is laid out from (0,0) to (r,b) only when the
                // bounds changed.
                if (changed && ChildCount > 0)
                {
                    var child = GetChildAt(0);

                    int width = r - l;
                    int height = b - t;

                    int previewWidth = width;
                    int previewHeight = height;
                    if (mPreviewSize != null)
                    {
                        previewWidth = mPreviewSize.Width;
                        previewHeight = mPreviewSize.Height;
                    }

                    int initialLeft = 0;
                    int initialTop = 0;
                    int finalRight = r;
                    int finalBottom = b;

                    child.Layout(initialLeft, initialTop, finalRight, finalBottom);
                }
            }

            public void SurfaceCreated(ISurfaceHolder holder)
            {
                // The Surface has been created, acquire the camera and tell it where
                // to draw.
                try
                {
                    // The surface can appear before OnResume assigns a camera, and in that case
                    // nothing is attached.
                    if (PreviewCamera != null)
                    {
                        PreviewCamera.SetPreviewDisplay(holder);
                    }
                }
                catch (Java.IO.IOException exception)
                {
                    Android.Util.Log.Error(TAG, "IOException caused by setPreviewDisplay()", exception);
                }
            }

            public void SurfaceDestroyed(ISurfaceHolder holder)
            {
                // Surface will be destroyed when we return, so stop the preview.
                if (PreviewCamera != null)
                {
                    // Stops the preview while the surface still exists.
                    PreviewCamera.StopPreview();
                }
            }

            /// <summary>
            /// The first pass keeps sizes whose width/height ratio is within 0.1 of the view's
            /// ratio and picks the one whose height is nearest. Example: a 1080x1920 view has ratio
            /// 0.5625, so landscape sizes like 1920x1080 (about 1.78) all fail. The fallback then
            /// picks the nearest height to 1920 from all sizes: 1920x1080 (difference 840) beats
            /// 1280x720 (difference 1200). Ties keep the earlier size.
            /// </summary>
            private Camera.Size GetOptimalPreviewSize(IList<Camera.Size> sizes, int w, int h)
            {
                const double ASPECT_TOLERANCE = 0.1;
                double targetRatio = (double)w / h;
                if (sizes == null) return null;

                Camera.Size optimalSize = null;
                double minDiff = Double.MaxValue;

                int targetHeight = h;
                foreach (Camera.Size size in sizes)
                {
                    var ratio = (double)size.Width / size.Height;
                    if (Math.Abs(ratio - targetRatio) > ASPECT_TOLERANCE) continue;
                    if (Math.Abs(size.Height - targetHeight) < minDiff)
                    {
                        optimalSize = size;
                        minDiff = Math.Abs(size.Height - targetHeight);
                    }
                }
                if (optimalSize == null)
                {
                    minDiff = Double.MaxValue;
                    foreach (Camera.Size size in sizes)
                    {
                        if (Math.Abs(size.Height - targetHeight) < minDiff)
                        {
                            optimalSize = size;
                            minDiff = Math.Abs(size.Height - targetHeight);
                        }
                    }
                }
                return optimalSize;
            }

            /// <summary>
            /// Depends on OnResume having assigned PreviewCamera and on OnMeasure having set
            /// mPreviewSize. It then applies that size and continuous-picture focus and starts the
            /// preview.
            /// </summary>
            public void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int w, int h)
            {
                // Now that the size is known, set up the camera parameters and begin
                // the preview.
                Camera.Parameters parameters = PreviewCamera.GetParameters();
                parameters.SetPreviewSize(mPreviewSize.Width, mPreviewSize.Height);
                parameters.FocusMode = Android.Hardware.Camera.Parameters.FocusModeContinuousPicture;
                RequestLayout();

                PreviewCamera.SetParameters(parameters);
                PreviewCamera.StartPreview();
            }
        }
    }
}
