/*
 * Defines a public exception for article errors; its constructors are internal, so only this
 * assembly can raise it while any caller can catch it.
 */
using System;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    #region Enumerators
    #endregion

    #region Structures
    #endregion

    public class ArticleException : Exception
    {
        #region Members

        #endregion

        #region Constructor

        #endregion

        #region Properties
        #endregion

        #region Events

        #endregion

        #region Methods
        internal ArticleException(string strMessage) : base(strMessage) { }

        /// <summary>
        /// Keeps the underlying exception as InnerException.
        /// </summary>
        internal ArticleException(string strMessage, Exception objInnerException) : base(strMessage, objInnerException) { }
        #endregion
    }
}
