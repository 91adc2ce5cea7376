using System;
using System.Windows;
using System.Windows.Browser;
using Gizmox.WebGUI.Silverlight.Common;
using Gizmox.WebGUI.Silverlight.State;
using System.Text;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableHtmlObjectBox : BindableHtmlElement
    {
        #region Constructors

        public BindableHtmlObjectBox() : base() 
        {
           
        }
        #endregion

        #region BindableHtmlElement Overrides

        protected override string  HtmlElementName
        {
            get { return "div"; }
        }

        protected override void OnTargetLoaded()
        {
            base.OnTargetLoaded();
        }

        protected override void OnBeforeTargetLoading(HtmlElement objElement)
        {

            base.OnBeforeTargetLoading(objElement);

            // The plugin markup is built as text and written into the div's innerHTML before the
            // div is loaded.
            StringBuilder strBuilder = new StringBuilder();

            ElementState objElementState = BindingManager.GetElementState(this);
            
            // Without an element state, the div stays empty.
            if(objElementState != null)
            {

            
                // Creating the object for each of the potintial browser
                if( Session.Current.IsIE)
                {
                    
                    // Internet explorer start of the object tag
                    
                    strBuilder.Append("<object width=\"100%\" height=\"100%\" ");
                    
                    //codebase
                    strBuilder.AppendFormat("codebase=\"{0}\" ", HttpUtility.HtmlEncode(BindingManager.GetAttribute((FrameworkElement)this, "OCB", "")));
                    
                    //classId
                    strBuilder.AppendFormat("classid=\"{0}\"> ", HttpUtility.HtmlEncode(BindingManager.GetAttribute((FrameworkElement)this, "OCI", "")));
                    
                    //osj Elements
                    //p element represents the attributes that are declared inside the object element
                    foreach (ElementState pElement in objElementState.Elements)
                    {
                        //Attribute name
                        strBuilder.AppendFormat("<param name=\"{0}\" ", HttpUtility.HtmlEncode(pElement.GetAttribute("N", "")));

                        //Attribute value
                        strBuilder.AppendFormat("value=\"{0}\"/>", HttpUtility.HtmlEncode(pElement.GetAttribute("VLB", "")));                       
                    }
                    
                    strBuilder.Append("</object>");
                }
                else
                { //non IE

                    //emebed element start of the element tag
                    strBuilder.Append("<embed width=\"100%\" height=\"100%\" ");
                    
                    //src
                    strBuilder.AppendFormat("src=\"{0}\" ", HttpUtility.HtmlEncode(BindingManager.GetAttribute((FrameworkElement)this, "OCB", "")));
                    
                    //type
                    strBuilder.AppendFormat("type=\"{0}\" ", HttpUtility.HtmlEncode(BindingManager.GetAttribute((FrameworkElement)this, "OT", "")));
                    
                    //pluginspage
                    strBuilder.AppendFormat("pluginspage=\"{0}\" ", HttpUtility.HtmlEncode(BindingManager.GetAttribute((FrameworkElement)this, "OPBT", "")));
                    
                    //pElement - include all the elements and attributes that is defined as Param in the object section

                    foreach (ElementState pElement in objElementState.Elements)
                    {                       
                        strBuilder.AppendFormat("{0}=\"{1}\" ", pElement.GetAttribute("N", ""), HttpUtility.HtmlEncode(pElement.GetAttribute("VLB", "")));
                    }
                    strBuilder.Append(" />");
                }

                // HTML object that will create the extracted HTML that was created from all the attributes and 
                // binded elements of the ComWrapper
                objElement.SetProperty("innerHTML", strBuilder.ToString());
            }
        }        
        #endregion
    }
}
