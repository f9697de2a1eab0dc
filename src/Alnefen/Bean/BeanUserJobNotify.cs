/*
 * A job-offer or push notification kept locally; Status 0 (Waiting) is still open.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanUserJobNotify : BeanBase
    {
        public enum NotifyStatus
        {
            Waiting = 0
        }

        [PrimaryKey, AutoIncrement]
        [PrimaryKeyS]
        public int ID { get; set; }
        public int Status { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }
        public string OrderId { get; set; }
        public short CategoryId { get; set; }
        public DateTime? OrderStartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime LocalDueDate { get; set; } = DateTime.MaxValue; // kept until read when stored from a push
        public DateTime CurrentTime { get; set; }

        public override string GetServerUrl()
        {
            return "/ApiUser.ashx";
        }
    }
}
