/*
 * Holds mail category titles in two languages. The class has no access modifier, so it is internal
 * and can be used only inside its own assembly.
 */
using System;
using SQLite;

namespace Alnefen.Bean
{
    class BeanMailCategory : BeanBase
    {
        [PrimaryKey]
        [PrimaryKeyS]
        public int ID { get; set; }
        public string Title { get; set; }
        public string TitleEN { get; set; }
        public string Desc { get; set; }
        public DateTime? Created { get; set; }

        public override String GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }
    }
}
