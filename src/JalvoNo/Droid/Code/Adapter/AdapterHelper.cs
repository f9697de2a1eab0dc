/*
 * Small binding helpers shared by the adapters: localized titles, cached images and worker avatars.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using JalvoNo.Droid.Code.Class;
using SQLite;

namespace JalvoNo.Droid.Code.Adapter
{
    internal static class AdapterHelper
    {
        internal static string Lang(string vn, string en)
        {
            // The English text is used only when LangCode is not "VN" and English text exists;
            // otherwise the Vietnamese text is shown.
            return CmmVariable.sysConfig.LangCode == "VN" || string.IsNullOrEmpty(en) ? vn : en;
        }

        internal static string Money(long value)
        {
            // For example, 1234567 is shown as "1.234.567đ".
            return CmmFunction.formatNumberInt(value, "") + "đ";
        }

        /// <summary>
        /// The customer's name of an order status (BeanOrderStatus).
        /// </summary>
        internal static string StatusTitle(int status)
        {
            using (var con = new SQLiteConnection(CmmVariable.M_DataPath, true))
            {
                // Each call opens its own connection and runs a single lookup; an unknown status
                // gives "".
                var lstStatus = con.Query<BeanOrderStatus>("SELECT * FROM BeanOrderStatus WHERE ID = ?", status);
                return lstStatus.Count > 0 ? Lang(lstStatus[0].TitleCustomer, lstStatus[0].TitleCustomerEN) : "";
            }
        }

        /// <summary>
        /// Shows a downloaded image (service/category icons) when the file holds one.
        /// </summary>
        internal static void SetImage(ImageView img, string path)
        {
            try
            {
                // A missing file or null view leaves the ImageView unchanged.
                if (img != null && File.Exists(path))
                {
                    var bitmap = BitmapHelpers.LoadAndResizeBitmap(path, 300, 300);
                    if (bitmap != null)
                    {
                        img.SetImageBitmap(bitmap);
                    }
                }
            }
            catch (Exception ex)
            {
                // A decoding or file error is logged, and the view keeps whatever it showed.
                CmmFunction.logErr(ex, "AdapterHelper - SetImage", path);
            }
        }

        /// <summary>
        /// Shows the worker's round avatar: from the shared cache, else from M_Folder_Avatar, else downloaded from the domain.
        /// </summary>
        internal static async void SetAvatar(ImageView img, string userId, List<KeyValuePair<string, Bitmap>> cache, List<string> ids)
        {
            if (img == null)
            {
                return;
            }
            // The placeholder goes in first, so the view never shows an old picture while the
            // avatar loads or when there is no user.
            img.SetImageResource(Resource.Drawable.user_avatar);
            if (string.IsNullOrEmpty(userId))
            {
                return;
            }
            try
            {
                // FirstOrDefault on a list of pairs returns an empty pair whose Value is null, so
                // a miss falls through to the file.
                var cached = cache != null ? cache.FirstOrDefault(o => o.Key == userId).Value : null;
                if (cached != null)
                {
                    img.SetImageBitmap(cached);
                    return;
                }
                string localpath = System.IO.Path.Combine(CmmVariable.M_Folder_Avatar, userId + ".jpg");
                // The file check, download and decoding run off the UI thread. The lines after the
                // await set the image back on the calling context.
                Bitmap avatar = await Task.Run(() =>
                {
                    // An avatar is downloaded only when its file is missing, so later binds read
                    // the saved copy.
                    if (!File.Exists(localpath))
                    {
                        new ProviderBase().DownloadFile(CmmVariable.sysConfig.Domain + "/Data/Users/" + userId + "/avatar.jpg", localpath, CmmVariable.M_AuthenticatedHttpClient);
                    }
                    return BitmapHelpers.getRoundedShape(BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150), 120, 110);
                });
                if (avatar != null)
                {
                    img.SetImageBitmap(avatar);
                    // ids stops the same user being cached twice when two binds finish for one
                    // avatar; the cache is filled only when both lists are given.
                    if (cache != null && ids != null && !ids.Contains(userId))
                    {
                        ids.Add(userId);
                        cache.Add(new KeyValuePair<string, Bitmap>(userId, avatar));
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions must be caught here because an async void method has no caller to
                // receive them.
                CmmFunction.logErr(ex, "AdapterHelper - SetAvatar", userId);
            }
        }
    }
}
