/*
 * Holds one complaint per row: who complained, who was complained about, the order and service
 * involved, the text, the assignee, an int status and the result.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace Alnefen.Bean
{
    public class BeanComplain : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public String ID { get; set; }
        public String ComplainUserId { get; set; }
        public String ComplainedUserId { get; set; }
        /// <summary>
        /// OrderId is a string and ServiceId an int; both are stored as given, with no check
        /// against order or service rows.
        /// </summary>
        public string OrderId { get; set; }
        public int ServiceId { get; set; }
        public string Content { get; set; }
        public string AssignedTo { get; set; }
        public int Status { get; set; }
        public string Result { get; set; }
        public string Author { get; set; }
        public string Editor { get; set; }
        public string Notes { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
    }
}
