using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;

using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// A bindable implementation for the RichTextEditor
	/// </summary>
	public class BindableRichTextEditor : BindableHtmlElement, IInvocationHandler
	{
		#region Members
		/// <summary>
		/// These stay null until the frame's load event fires; the getter and Execute check for
		/// null, but the setter does not.
		/// </summary>
		private HtmlDocument mobjHtmlDocument = null;
		private HtmlElement mobjHtmlBody = null;
		private HtmlWindow mobjHtmlWindow = null;
		#endregion

		#region HtmlElement implementation
		/// <summary>
		/// Gets the HTML element name to be loaded.
		/// </summary>
		protected override string HtmlElementName
		{
			get
			{
				return "iframe";
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the documents HTML text.
		/// </summary>		
		private string Value
		{
			get
			{
				if (mobjHtmlBody != null)
				{
					return (string)mobjHtmlBody.GetProperty("innerHTML");
				}
				return string.Empty;
			}
			set
			{
				// Throws if called before the frame has loaded, because the body is still null.
				mobjHtmlBody.SetProperty("innerHTML", (object)value);
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Attaches the control's events.
		/// </summary>
		protected override void OnAttachEvents()
		{
			base.OnAttachEvents();

			// Adds an event handler for the occurance of an event on the server side.
			Session.Current.BeforeRaiseEvents += this.OnBeforeSessionRaiseEvents;

		}
		/// <summary>
		/// Called when [before session raise events].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnBeforeSessionRaiseEvents(object sender, EventArgs e)
		{
			// Before events go to the server, the current frame HTML is compared with the stored
			// value, so only real edits raise a change event.
			string strValue = this.Value;

			// Sets the element value attribute
			if (!BindingManager.IsAttribute(this,"VLB", strValue))
			{
				// Sets the updated value
				BindingManager.SetAttribute(this,"VLB", strValue);

				// Creates a change event
				Event objEvent = BindingManager.CreateEvent(this,"ValueChange", true);
				// The new HTML travels on the event itself as well as being stored as the
				// attribute.
				objEvent.SetProperty("VLB", strValue);
			}
		}
		/// <summary>
		/// Handles a current HTML element loading.
		/// </summary>
		/// <param name="objElement">The current HTML element.</param>
		protected override void OnBeforeTargetLoading(HtmlElement objElement)
		{
			// The frame page is keyed by this control's Id, so it can be tied back to this editor.
			base.OnBeforeTargetLoading(objElement);
			// Set the src attribute
			objElement.SetAttribute("src", string.Format("Resources.Gizmox.WebGUI.Forms.Office.RichTextEditorFrameSilverlight.htm.wgx?id={0}", BindingManager.GetAttribute(this,"Id")));

			objElement.SetProperty("frameborder", "0");
			objElement.SetProperty("allowtransparency", true);
			objElement.SetStyleAttribute("border", "none");
		}

		/// <summary>
		/// Detaches the control's events.
		/// </summary>
		protected override void OnDettachEvents()
		{
			base.OnDettachEvents();

			// Removes event handler for the occurance of an event on the server side.
			Session.Current.BeforeRaiseEvents -= OnBeforeSessionRaiseEvents;
		}
		/// <summary>
		/// Raises when the frame is ready.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnFrameReady(object sender, EventArgs e)
		{
			// Runs before the document is read; Execute does nothing when the window is missing
			// and ignores script errors.
			Execute("SetReadOnly", "0", "");

			// The body reference is cached once, so the Value getter and setter work on this
			// document only.
			this.mobjHtmlDocument = mobjHtmlWindow.GetProperty("document") as HtmlDocument;
			if (this.mobjHtmlDocument != null)
			{
				this.mobjHtmlBody = this.mobjHtmlDocument.Body;
			}

			// Set initial value.
			this.Value = BindingManager.GetAttribute(this,"VLB", "");
		}
		/// <summary>
		/// Called when the HTML target element is fully loaded.
		/// </summary>
		protected override void OnTargetLoaded()
		{
			// Get the HTML window for this instance
			this.mobjHtmlWindow = TargetElement.GetProperty("contentWindow") as HtmlWindow;
			// Reading the document must wait for the frame's load event; at this point only the
			// window exists.
			this.mobjHtmlWindow.AttachEvent("load", this.OnFrameReady);
		}
		private void Execute(string strCommand, string strParam1, string strParam2)
		{
			if (mobjHtmlWindow != null)
			{
				// Script failures are swallowed, so a command sent before the frame script is
				// ready is lost without an error.
				try
				{
					mobjHtmlWindow.Invoke("RTEEXEC", strCommand, strParam1, strParam2);
				}
				catch
				{
				}
			}
		}
		#endregion
		#region IInvocationHandler Members

		void IInvocationHandler.InvokeMethod(InvocationInfo objInvocationInfo)
		{
			switch (objInvocationInfo.Member)
			{
				//Calls javascript function "RTEEXEC"	
				case "Execute":
					{
						// Index 0 is not passed on; the command and its two parameters are read
						// from indices 1 to 3.
						Execute(objInvocationInfo[1], objInvocationInfo[2], objInvocationInfo[3]);
						objInvocationInfo.Handled = true;
						break;
					}
			}
		}

		#endregion
	}
}
