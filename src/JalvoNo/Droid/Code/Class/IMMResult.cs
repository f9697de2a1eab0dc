/*
 * Receives the result code of InputMethodManager.ShowSoftInput/HideSoftInputFromWindow.
 */
using Android.OS;

namespace JalvoNo.Droid.Code.Class
{
    public class IMMResult : ResultReceiver
    {
        public int Result { get; private set; } = -1;

        public IMMResult() : base(null)
        {
        }

        protected override void OnReceiveResult(int resultCode, Bundle resultData)
        {
            Result = resultCode;
        }
    }
}
