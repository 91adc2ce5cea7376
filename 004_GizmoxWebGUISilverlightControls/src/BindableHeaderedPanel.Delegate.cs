using System.Windows;
using System.Windows.Controls;

using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// The BindableHeaderedPanel class represent a Bindable version for the HeaderedPanel element.
	/// </summary>
	public partial class BindableHeaderedPanel
	{
		/// <summary>
		/// The delegate for the HeaderedPanel state class.
		/// </summary>
		public class BindableHeaderedPanelDelegate : BindingDelegate
		{
			#region Properties
			/// <summary>
			/// Gets the content element of the panel.
			/// </summary>
			/// <returns></returns>
			public FrameworkElement Content
			{
				// Only the first child element is examined; when it has children, its first child
				// is used only if that is a ControlState, otherwise no content is returned.
				get
				{
					//Control State
					ControlState oActiveChild = null;
					//Element State				
					ElementState contentState=null;

					//Trverse the first element.
					foreach (ElementState oElementState in this.State.Elements)
					{
						if (oElementState.Elements.Count > 0)
						{
							//Save Content State
							contentState = oElementState;

							//Trverse all items.
							foreach (ElementState oItemState in oElementState.Elements)
							{
								//If has a single ControlState element.
								oActiveChild = oItemState as ControlState;
								break;
							}
						}
						// Ends the loop after the first element whether or not it had children.
						break;
					}

					if (oActiveChild != null)
					{
						Border brdContent=new Border();

						//Create the child control from the child state.
						brdContent.Child = BindingManager.CreateBindableControl(oActiveChild) as FrameworkElement;

						// Size defaults to 100 by 50 when the content element has no W or H
						// attribute.
						brdContent.Width = contentState.GetAttribute("W", 100d);
						brdContent.Height = contentState.GetAttribute("H", 50d);
						brdContent.HorizontalAlignment = HorizontalAlignment.Right;

						//Return the control.
						return brdContent;
					}

					return null;
				}
			} 
			#endregion
		}
	}
}
