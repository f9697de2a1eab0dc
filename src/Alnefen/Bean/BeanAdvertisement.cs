/*
 * One home-screen banner: its image path on the domain, the page it opens and its title.
 */
using SQLite;

namespace Alnefen.Bean
{
    public class BeanAdvertisement : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string Title { get; set; }
        public string Image { get; set; }
        public string Url { get; set; }
    }
}
