/*
 * Pairs a language name with an integer ID, exposed both as properties and through matching
 * get/set methods. ToString returns only the name, so anything that formats the object as text
 * shows the name.
 */
using Android.Graphics;

namespace JalvoNo.Droid
{
    public class LangStyle
    {
        public int LangID { get; set; }
        public string LangName { get; set; }

        /// <summary>
        /// Leaves LangName null and LangID zero until they are set.
        /// </summary>
        public LangStyle() { }

        public LangStyle(string name, int id)
        {
            LangID = id;
            LangName = name;
        }

        public string GetLangName()
        {
            return LangName;
        }

        public void SetLangName(string name)
        {
            LangName = name;
        }

        public int GetLangID()
        {
            return LangID;
        }

        public void SetLangID(int id)
        {
            LangID = id;
        }

        public override string ToString()
        {
            return LangName;
        }
    }
}
