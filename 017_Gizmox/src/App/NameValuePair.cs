/*
 * Holds a name and a value that are set once in the constructor and exposed read-only. Neither is
 * checked, so both may be null.
 */
namespace App
{
    internal class NameValuePair
    {
        private string mstrName;
        private string mstrValue;

        internal NameValuePair(string strName, string strValue)
        {
            this.mstrName = strName;
            this.mstrValue = strValue;
        }

        internal string Name
        {
            get
            {
                return this.mstrName;
            }
        }

        internal string Value
        {
            get
            {
                return this.mstrValue;
            }
        }

    }
}
