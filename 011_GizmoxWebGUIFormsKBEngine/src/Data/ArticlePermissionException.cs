/*
 * Narrows ArticleException to permission failures; a catch for ArticleException also takes this
 * type, so a catch for this one must come before it.
 */
using System;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    #region Enumerators
    #endregion

    #region Structures
    #endregion

    public class ArticlePermissionException : ArticleException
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
        internal ArticlePermissionException(string strMessage) : base(strMessage) { }

        /// <summary>
        /// Also keeps the causing exception as InnerException; internal like the base constructors.
        /// </summary>
        internal ArticlePermissionException(string strMessage, Exception objInnerException) : base(strMessage, objInnerException) { }
        #endregion
    }
}
