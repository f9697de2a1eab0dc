/*
 * Holds one customer order per row, covering both service jobs and car rides: who ordered and who
 * works, prices, fees, discounts, tax, promotion, schedule, location, ratings and car route data.
 * The constructor sets three defaults before any data is applied. GetServerUrl returns a fixed
 * path rather than one built from the type name, so renaming the class leaves the address
 * unchanged.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanOrder : BeanBase
    {
        /// <summary>
        /// Runs before SQLite-net or Newtonsoft.Json fill the object, so the three defaults survive
        /// only where the incoming data lacks that field. A JSON order with no
        /// DiscountPaymentByAlnefenPay keeps 5, while a row loaded from the table takes the stored
        /// value, even NULL.
        /// </summary>
        public BeanOrder()
        {
            VoucherId = 0;
            DiscountPaymentByCreditCard = 3;
            DiscountPaymentByAlnefenPay = 5;
        }

        [PrimaryKey]
        [PrimaryKeyS]
        public string ID { get; set; }
        public string OrderId { get; set; }
        public string CustomerId { get; set; }
        public int? VoucherId { get; set; }
        public string CustomerName { get; set; }
        public string CustomerMobile { get; set; }
        public int ServiceId { get; set; }
        public string ServiceTitle { get; set; }
        public string ServiceTitleEN { get; set; }
        public int OnlinePoint { get; set; }
        public int CashPoint { get; set; }
        public bool CarIsGoNow { get; set; }
        /// <summary>
        /// ServiceCategoryId is a string here, although ServiceId is an int.
        /// </summary>
        public string ServiceCategoryId { get; set; }
        public string ServiceCateTitle { get; set; }
        public string ServiceCateTitleEN { get; set; }
        public string WorkerId { get; set; }
        public string WorkerName { get; set; }
        public string WorkerMobile { get; set; }
        public long Price { get; set; }
        public long PriceService { get; set; }
        public long CostService { get; set; }
        public long CostManage { get; set; }
        public long CostTransport { get; set; }
        public long? OnlineAmount { get; set; }
        public int ServiceNum { get; set; }
        public long PriceMaterial { get; set; }
        public long PriceSale { get; set; }
        public long PriceDiscount { get; set; }
        /// <summary>
        /// Short fields such as PercentDiscount and VAT hold values from -32768 to 32767, while the
        /// money amounts beside them are long.
        /// </summary>
        public short PercentDiscount { get; set; }
        public long TotalPriceDiscount { get; set; }
        public long? DiscountPaymentByCreditCard { get; set; }
        public long? DiscountPaymentByAlnefenPay { get; set; }
        public short CustomerPercentBonus { get; set; }
        public long CustomerPriceBonus { get; set; }
        public short VAT { get; set; }
        public long Tax { get; set; }
        public short PersonNum { get; set; }
        public long CustomerBonus { get; set; }
        public int PromotionId { get; set; }
        public string PromotionCode { get; set; }
        public long? PromotionValue { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? DueDate { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// AdLat and AdLong are non-nullable floats that read 0 when unset, while the car
        /// coordinates further down are nullable.
        /// </summary>
        public float AdLat { get; set; }
        public float AdLong { get; set; }
        public int Status { get; set; }
        public int CustomerRateNum { get; set; }
        public string CustomerRateText { get; set; }
        public int? WorkerRateNum { get; set; }
        public string WorkerRateText { get; set; }
        public string RejectReason { get; set; }
        public string Notes { get; set; }
        public string ParentId { get; set; }
        public int? WeekDays { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        public string Files { get; set; }
        public string ConfirmCode { get; set; }
        public bool IsReminder { get; set; }
        public float? CarAdLat { get; set; }
        public float? CarAdLong { get; set; }
        public string CarAddress { get; set; }
        public short? CarRouteLong { get; set; }
        public bool IsCar { get; set; }
        public short WorkerCancelReason { get; set; }
        /// <summary>
        /// ListWorkers is a single string column, so whatever it holds is stored as text.
        /// </summary>
        public string ListWorkers { get; set; }
        public int WorkerPercentBonus { get; set; }
        public long WorkerPriceBonus { get; set; }
        public int ProvinceId { get; set; }
        public bool IsAlnefenStaff { get; set; }
        public DateTime? BeginJobTime { get; set; }
        public DateTime? CompleteJobTime { get; set; }
        public short RemindCount { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public int PaymentMethodId { get; set; }
        public short? CarOrverLongWay { get; set; }
        public long? CarPriceOver { get; set; }
        public override String GetServerUrl()
        {
            return "/ApiOrder.ashx?ut=c&func=GetAllCustomerOrder";
        }
    }
}
