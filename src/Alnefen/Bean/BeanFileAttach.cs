/*
 * A file sent with a new order; ID names its upload part.
 */
namespace Alnefen.Bean
{
    public class BeanFileAttach : BeanFile
    {
        public int ID { get; set; }
    }
}
