/*
 * Base of the synced beans: where a bean is fetched from, what it posts, and which properties
 * carry its keys or marker attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace Alnefen.Bean
{
    public class BeanBase
    {
        /// <summary>Path after the API base; master data by default.</summary>
        public virtual string GetServerUrl()
        {
            return "/ApiPublic.ashx?bname=" + GetType().Name;
        }

        /// <summary>Form fields of the sync request; a new list the caller may add to.</summary>
        public virtual List<KeyValuePair<string, string>> GetParaPost()
        {
            return new List<KeyValuePair<string, string>>();
        }

        public static List<string> getPriKey(Type t)
        {
            return getLstProName(t, typeof(PrimaryKeyAttribute));
        }

        public static List<string> getPriKeyS(Type t)
        {
            return getLstProName(t, typeof(PrimaryKeySAttribute));
        }

        public static List<string> getLstProName(Type t, Type attributeType)
        {
            return t.GetProperties().Where(p => p.IsDefined(attributeType, true)).Select(p => p.Name).ToList();
        }
    }
}
