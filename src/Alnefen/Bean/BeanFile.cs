/*
 * One photo or file attached to an order (BeanOrder.Files is a JSON list of these); Data is the
 * picked image, kept only on the device.
 */
using Android.Graphics;
using Newtonsoft.Json;

namespace Alnefen.Bean
{
    public class BeanFile
    {
        public string Path { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        [JsonIgnore]
        public Bitmap Data { get; set; }
    }
}
