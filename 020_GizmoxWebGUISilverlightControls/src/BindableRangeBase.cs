/*
 * Abstract range control that joins the bindable-control contract: the explicit
 * IBindableControl.Bind call runs ApplyBindings, an empty virtual hook that derived controls
 * override to attach their own data bindings.
 */
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Browser;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public abstract class BindableRangeBase : RangeBase, IBindableControl
    {
        #region IBindableControl Members

        void IBindableControl.Bind()
        {
            ApplyBindings();
        }

        #endregion

        /// <summary>
        /// write the bindings for the control to the object 
        /// </summary>
        protected virtual void ApplyBindings()
        {
        }
    }
}
