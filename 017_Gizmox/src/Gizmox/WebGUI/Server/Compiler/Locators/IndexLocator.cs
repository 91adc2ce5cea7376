/*
 * A locator with a fixed character index and length set at construction. GlobalScope uses index 0
 * and length 0 for the definitions it creates implicitly.
 */
using System;


namespace Gizmox.WebGUI.Server.Compiler.Locators
{
    internal class IndexLocator : Locator
    {
        int m_intIndex;
        int m_intLength;
        internal IndexLocator(Scope objScope, int intIndex, int intLength)
            : base(objScope)
        {
            m_intIndex = intIndex;
            m_intLength = intLength;
        }

        public override int Length
        {
            get { return m_intLength; }
        }

        public override int Index
        {
            get { return m_intIndex; }
        }
    }
}
