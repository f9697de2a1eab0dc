/*
 * Order status numbers (BeanOrder.Status), shared with the server. Other negatives are
 * cancellations too; 4 and 5 are the finished ones.
 */
namespace Alnefen.Bean
{
    public enum BeanStatusCode
    {
        CANCELED = -1,
        WAITING = 0,
        ACCEPTED = 1,
        CONFIRMED = 2,
        JOB_CONFIRMED = 3,
        FINISHED = 4,
        FINISHED_AUTO = 5
    }

    /// <summary>BeanOrderMaterialDetail.Type: Oriented = materials; any other value = labour.</summary>
    public enum OrderMaterialTypeEnum
    {
        Oriented = 1
    }
}
