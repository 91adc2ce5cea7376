/*
 * Declares a single-method contract for showing a common dialog, passing its owner form and two
 * event handlers to the implementer.
 */
namespace Gizmox.WebGUI.Common.Interfaces {
 /// <summary>
 /// EditorBrowsableState.Never hides this interface from editor code completion.
 /// </summary>
 [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
 public interface IContextCommongDialogHandler {
  #region Methods
  
   void ShowDialog(Gizmox.WebGUI.Common.Interfaces.ICommonDialog objCommonDialog, Gizmox.WebGUI.Common.Interfaces.IForm objOwner, System.EventHandler objCloseHandler, System.EventHandler objDirectHandler);
    
  #endregion
  
 }

}
