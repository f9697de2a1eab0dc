/*
 * Extends BeanOrder with a status title and a parent category id.
 */
namespace JalvoNo.Droid.Code.Class
{
    using Alnefen.Bean;
    public class OrderClone : BeanOrder
    {
        public string StatusTitle { get; set; }
        public string ParentCateID { get; set; }
    }
}
