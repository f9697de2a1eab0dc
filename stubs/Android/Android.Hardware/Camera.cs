// Stand-in of Android.Hardware.Camera (Mono.Android): one back camera; a picture it takes is a file that the host answers with.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Views;

namespace Android.Hardware
{
    public enum CameraFacing
    {
        Back = 0,
        Front = 1
    }

    public class Camera : Java.Lang.Object
    {
        static Action<byte[]> pendingPicture;
        readonly Parameters parameters = new Parameters();

        /// <summary>
        /// Always one back camera, whatever cameraId asks, unlike a device, which reports its own
        /// count and facings.
        /// </summary>
        public static int NumberOfCameras => 1;
        public static void GetCameraInfo(int cameraId, CameraInfo cameraInfo) => cameraInfo.Facing = CameraFacing.Back;
        public static Camera Open() => new Camera();

        public Parameters GetParameters() => parameters;
        /// <summary>
        /// Empty, unlike Android, which applies the settings here; they hold only because
        /// GetParameters hands back one shared object.
        /// </summary>
        public void SetParameters(Parameters p) { }
        public void SetDisplayOrientation(int degrees) { }
        public void SetPreviewDisplay(ISurfaceHolder holder) { }
        public void StartPreview() { }
        public void StopPreview() { }
        public void Release() { }

        /// <summary>
        /// Fires no callback itself: all three wait until the host calls AnswerPicture with a file.
        /// </summary>
        public void TakePicture(IShutterCallback shutter, IPictureCallback raw, IPictureCallback jpeg)
        {
            pendingPicture = bytes =>
            {
                shutter?.OnShutter();
                raw?.OnPictureTaken(null, this);
                jpeg?.OnPictureTaken(bytes, this);
            };
        }

        // Host side: true while a TakePicture waits; AnswerPicture gives it the picture file.
        public static bool IsPicturePending => pendingPicture != null;
        public static void AnswerPicture(string path)
        {
            var deliver = pendingPicture ?? throw new InvalidOperationException("no picture is pending");
            pendingPicture = null;
            deliver(File.ReadAllBytes(path));
        }

        public interface IPictureCallback : Runtime.IJavaObject
        {
            void OnPictureTaken(byte[] data, Camera camera);
        }

        public interface IPreviewCallback : Runtime.IJavaObject
        {
            void OnPreviewFrame(byte[] data, Camera camera);
        }

        public interface IShutterCallback : Runtime.IJavaObject
        {
            void OnShutter();
        }

        public class CameraInfo : Java.Lang.Object
        {
            public CameraFacing Facing { get; set; }
        }

        public class Size : Java.Lang.Object
        {
            internal Size(int width, int height) { Width = width; Height = height; }
            public int Width { get; }
            public int Height { get; }
        }

        public class Parameters : Java.Lang.Object
        {
            public const string FocusModeContinuousPicture = "continuous-picture";
            public string FocusMode { get; set; } = "auto";
            public Graphics.ImageFormatType PictureFormat { get; set; } = Graphics.ImageFormatType.Jpeg;
            public IList<Size> SupportedPreviewSizes { get; } = new List<Size> { new Size(1280, 720), new Size(960, 720), new Size(640, 480) };
            public void SetPreviewSize(int width, int height) { }
        }
    }
}
