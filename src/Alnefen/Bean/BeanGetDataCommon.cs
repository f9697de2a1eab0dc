/*
 * Wraps one int, 0 by default, outside BeanBase and without any table key.
 */
namespace Alnefen.Bean
{
    public class BeanGetDataCommon
    {
        public int intData1 { get; set; }
    }
}
