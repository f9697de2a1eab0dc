/*
 * Holds one service record: ID, category ID, status and title.
 */
namespace JalvoNo.Droid.Code.Fragment
{
    public class ServicesTemp
    {
        public int ID { get; set; }
        public int ServiceCategoryId { get; set; }
        public int Status { get; set; }
        public string Title { get; set; }
    }
}
