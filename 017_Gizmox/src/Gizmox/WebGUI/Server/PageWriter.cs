// Stand-in for the framework's client renderer (which is not part of this tree): writes a form
// as plain HTML, each control at its Location/Size (or its Dock place), text boxes and buttons
// in one HTML form that posts back to the page (fields named by control, the clicked control in
// "__event"), ErrorProvider texts beside their controls and message boxes on the page.
using System;
using System.IO;
using System.Web;
using System.Text;
using System.Drawing;
using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Forms;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// Writes a form page as plain HTML (a stand-in for the client renderer).
    /// </summary>
    public class PageWriter
    {
        #region Members

        private Context mobjContext;
        /// <summary>
        /// Every public method builds a whole page here and End writes it once, so one instance
        /// serves one page.
        /// </summary>
        private StringBuilder mobjHtml = new StringBuilder();

        #endregion

        #region Ctor

        public PageWriter(Context objContext)
        {
            mobjContext = objContext;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the page of a form.
        /// </summary>
        public void Write(Form objForm, string strCode)
        {
            Begin(objForm.Text, strCode);
            // FormHandler applies a post only when this posted ID equals the session form's ID, so
            // a post from a page of another form instance is shown again rather than applied.
            mobjHtml.AppendFormat("<input type=\"hidden\" name=\"__form\" value=\"{0}\">\n", objForm.ID);
            if (objForm.Menu != null)
            {
                mobjHtml.Append("<div class=\"MainMenu\">");
                // The root path "Menu" gives item paths such as "Menu.0.2"; FormHandler.RaiseEvent
                // splits them after "Menu." and walks MenuItems by these indexes.
                WriteMenu(objForm.Menu.MenuItems, "Menu");
                mobjHtml.Append("</div>\n");
            }
            // The form div is positioned relatively, so each child's absolute left and top are
            // measured from the form's corner.
            mobjHtml.AppendFormat("<div class=\"Form\" id=\"{0}\" style=\"position:relative;width:{1}px;height:{2}px\">\n", objForm.GetType().Name, objForm.Size.Width, objForm.Size.Height);
            WriteChildren(objForm, objForm.Size);
            mobjHtml.Append("</div>\n");
            End();
        }

        /// <summary>
        /// Writes the page shown after the application's form was closed.
        /// </summary>
        public void WriteClosed(Form objForm, string strCode)
        {
            Begin(objForm.Text, strCode);
            // The link requests the page again; FormHandler has set the closed form's slot to
            // null, so that request creates a new form.
            mobjHtml.AppendFormat("<p class=\"Closed\">{0} was closed.</p><p><a href=\"{1}.wgx\">Open {0} again</a></p>\n", Encode(objForm.Text), strCode);
            End();
        }

        private void Begin(string strTitle, string strCode)
        {
            mobjHtml.AppendFormat("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>{0}</title>\n", Encode(strTitle));
            mobjHtml.Append("<style>body{font:12px Tahoma,sans-serif} div,span,input,button,img{box-sizing:border-box} .MessageBox{border:2px solid #444;background:#ffd;padding:8px;margin:8px 0;width:300px} .ErrorProvider{color:#c00;white-space:nowrap} ul{margin:0;padding-left:16px}</style>\n");
            // Every input and submit button sits inside this one form, so any click posts all
            // field values back to the same code.wgx page.
            mobjHtml.AppendFormat("</head><body>\n<form method=\"post\" action=\"{0}.wgx\">\n", strCode);
        }

        private void End()
        {
            // Dialogs are collected through ShowDialog while the request runs, so they are written
            // only now, after all of the form's content.
            foreach (ICommonDialog objDialog in mobjContext.Dialogs)
            {
                mobjHtml.AppendFormat("<div class=\"MessageBox\" role=\"alertdialog\"><b>{0}</b><p>{1}</p></div>\n", Encode(objDialog.Caption), Encode(objDialog.Text));
            }
            mobjHtml.Append("</form>\n</body></html>\n");
            // The content type is set on the underlying HttpContext response, while the body goes
            // through the Response wrapper.
            mobjContext.HttpContext.Response.ContentType = "text/html";
            mobjContext.Response.Write(mobjHtml.ToString());
        }

        private void WriteMenu(MenuItemCollection objItems, string strPath)
        {
            for (int intIndex = 0; intIndex < objItems.Count; intIndex++)
            {
                MenuItem objItem = objItems[intIndex];
                // The path records the index at each level, e.g. the third child of the first item
                // is "Menu.0.2".
                string strItemPath = strPath + "." + intIndex;
                if (objItem.MenuItems.Count > 0)
                {
                    // An item with children is written as a plain label without its ampersands,
                    // followed by its children; only leaf items post.
                    mobjHtml.AppendFormat("<span class=\"MenuItem\">{0}:</span> ", Encode(objItem.Text.Replace("&", "")));
                    WriteMenu(objItem.MenuItems, strItemPath);
                }
                else
                {
                    // The leaf's path is the submit value of __event, which is how RaiseEvent
                    // finds the item to click.
                    mobjHtml.AppendFormat("<button type=\"submit\" name=\"__event\" value=\"{0}\">{1}{2}</button> ", strItemPath, Image(objItem.Icon), Encode(objItem.Text));
                }
            }
        }

        /// <summary>
        /// Writes the children of a control in a client area, laid out as docking does: from the
        /// last child to the first, each docked child takes its side of what is left.
        /// </summary>
        private void WriteChildren(Control objParent, Size objClientSize)
        {
            // Example: in a 400x300 area, children [0] Fill, [1] Top 30 high and [2] Bottom 20
            // high are placed from the last child. [2] gets (0,280,400,20) and leaves 400x280. [1]
            // gets (0,0,400,30) and leaves y 30 and height 250. [0] fills (0,30,400,250).
            Rectangle objRemaining = new Rectangle(Point.Empty, objClientSize);
            Rectangle[] arrBounds = new Rectangle[objParent.Controls.Count];
            for (int intIndex = objParent.Controls.Count - 1; intIndex >= 0; intIndex--)
            {
                Control objControl = objParent.Controls[intIndex];
                Size objSize = objControl.Size;
                switch (objControl.Dock)
                {
                    case DockStyle.Top:
                        arrBounds[intIndex] = new Rectangle(objRemaining.X, objRemaining.Y, objRemaining.Width, objSize.Height);
                        objRemaining.Y += objSize.Height;
                        objRemaining.Height -= objSize.Height;
                        break;
                    case DockStyle.Bottom:
                        arrBounds[intIndex] = new Rectangle(objRemaining.X, objRemaining.Bottom - objSize.Height, objRemaining.Width, objSize.Height);
                        objRemaining.Height -= objSize.Height;
                        break;
                    case DockStyle.Left:
                        arrBounds[intIndex] = new Rectangle(objRemaining.X, objRemaining.Y, objSize.Width, objRemaining.Height);
                        objRemaining.X += objSize.Width;
                        objRemaining.Width -= objSize.Width;
                        break;
                    case DockStyle.Right:
                        arrBounds[intIndex] = new Rectangle(objRemaining.Right - objSize.Width, objRemaining.Y, objSize.Width, objRemaining.Height);
                        objRemaining.Width -= objSize.Width;
                        break;
                    case DockStyle.Fill:
                        // Fill takes all that is left without shrinking it.
                        arrBounds[intIndex] = objRemaining;
                        break;
                    default:
                        // An undocked child keeps its own Location and Size and takes nothing from
                        // the remaining area.
                        arrBounds[intIndex] = new Rectangle(objControl.Location, objSize);
                        break;
                }
            }
            // The first child is the front one: it is written last.
            for (int intIndex = objParent.Controls.Count - 1; intIndex >= 0; intIndex--)
            {
                // Absolutely positioned siblings without a z-index paint in document order, so
                // writing the first child last puts it on top.
                WriteControl(objParent.Controls[intIndex], arrBounds[intIndex]);
            }
        }

        private void WriteControl(Control objControl, Rectangle objBounds)
        {
            // Bounds are relative to the parent element, which is always positioned: the relative
            // form div or an absolute control div.
            string strStyle = string.Format("position:absolute;left:{0}px;top:{1}px;width:{2}px;height:{3}px", objBounds.X, objBounds.Y, objBounds.Width, objBounds.Height);
            if (objControl.BorderStyle != Gizmox.WebGUI.Forms.BorderStyle.None)
            {
                strStyle += ";border:1px solid #888";
            }
            if (!objControl.BackColor.IsEmpty)
            {
                strStyle += ";background:" + ColorTranslator.ToHtml(objControl.BackColor);
            }
            if (objControl.Font != null && objControl.Font.Bold)
            {
                strStyle += ";font-weight:bold";
            }
            // The control's Name becomes both its id and, for inputs, the posted field name that
            // ApplyValues looks up.
            string strAttributes = string.Format("id=\"{0}\" class=\"{1}\" style=\"{2}\"", objControl.Name, objControl.GetType().Name, strStyle);

            if (objControl is TextBox)
            {
                bool blnPassword = ((TextBox)objControl).PasswordChar != '\0';
                // A password box is written with an empty value, so its text is never sent back in
                // the page.
                mobjHtml.AppendFormat("<input {0} type=\"{1}\" name=\"{2}\" value=\"{3}\">\n", strAttributes, blnPassword ? "password" : "text", objControl.Name, blnPassword ? string.Empty : Encode(objControl.Text));
            }
            else if (objControl is Button)
            {
                // Only the clicked submit button posts its name and value, so __event names
                // exactly one control for FindControl.
                mobjHtml.AppendFormat("<button {0} type=\"submit\" name=\"__event\" value=\"{1}\">{2}</button>\n", strAttributes, objControl.Name, Encode(objControl.Text));
            }
            else if (objControl is PictureBox)
            {
                mobjHtml.AppendFormat("<div {0}>{1}</div>\n", strAttributes, Image(((PictureBox)objControl).Image));
            }
            else if (objControl is TreeView)
            {
                mobjHtml.AppendFormat("<div {0}>", strAttributes);
                WriteNodes(((TreeView)objControl).Nodes);
                mobjHtml.Append("</div>\n");
            }
            else if (objControl is StatusBar)
            {
                StatusBar objStatusBar = (StatusBar)objControl;
                mobjHtml.AppendFormat("<div {0}>", strAttributes);
                if (objStatusBar.ShowPanels)
                {
                    foreach (StatusBarPanel objPanel in objStatusBar.Panels)
                    {
                        mobjHtml.AppendFormat("<span class=\"StatusBarPanel\">{0}</span> ", Encode(objPanel.Text));
                    }
                }
                else
                {
                    mobjHtml.Append(Encode(objStatusBar.Text));
                }
                mobjHtml.Append("</div>\n");
            }
            else if (objControl is TabControl)
            {
                // The tab headers, then the selected page only.
                TabControl objTabControl = (TabControl)objControl;
                mobjHtml.AppendFormat("<div {0}><div class=\"TabHeaders\">", strAttributes);
                for (int intIndex = 0; intIndex < objTabControl.Controls.Count; intIndex++)
                {
                    TabPage objPage = objTabControl.Controls[intIndex] as TabPage;
                    mobjHtml.AppendFormat(intIndex == objTabControl.SelectedIndex ? "<b>{0}{1}</b> " : "<span>{0}{1}</span> ", Image(objPage == null ? null : objPage.Image), Encode(objTabControl.Controls[intIndex].Text));
                }
                mobjHtml.Append("</div>\n");
                // A SelectedIndex outside the pages, such as -1, writes the headers alone.
                if (objTabControl.SelectedIndex >= 0 && objTabControl.SelectedIndex < objTabControl.Controls.Count)
                {
                    Control objPage = objTabControl.Controls[objTabControl.SelectedIndex];
                    // The selected page keeps its own Location and Size rather than taking a
                    // docked place.
                    WriteControl(objPage, new Rectangle(objPage.Location, objPage.Size));
                }
                mobjHtml.Append("</div>\n");
            }
            else
            {
                // Labels, panels, tab pages, tool bars, splitters: their text and their children.
                mobjHtml.AppendFormat("<div {0}>{1}\n", strAttributes, objControl is Label ? Encode(objControl.Text) : string.Empty);
                // The control's computed size becomes the client area of its children, so docked
                // grandchildren share its bounds.
                WriteChildren(objControl, objBounds.Size);
                mobjHtml.Append("</div>\n");
            }

            if (objControl.ErrorText != string.Empty)
            {
                // The error text is a sibling placed 4 pixels right of the control's right edge,
                // level with its top, in the parent's coordinates.
                mobjHtml.AppendFormat("<span class=\"ErrorProvider\" id=\"{0}_error\" style=\"position:absolute;left:{1}px;top:{2}px\">{3}</span>\n", objControl.Name, objBounds.Right + 4, objBounds.Y, Encode(objControl.ErrorText));
            }
        }

        private void WriteNodes(TreeNodeCollection objNodes)
        {
            // An empty collection writes nothing, so leaf nodes get no empty list.
            if (objNodes.Count == 0)
            {
                return;
            }
            mobjHtml.Append("<ul>");
            foreach (TreeNode objNode in objNodes)
            {
                mobjHtml.AppendFormat("<li id=\"node{0}\">{1}", Encode(objNode.Name), Encode(objNode.Text));
                WriteNodes(objNode.Nodes);
                mobjHtml.Append("</li>");
            }
            mobjHtml.Append("</ul>");
        }

        /// <summary>
        /// Gets the img element of a resource: its file in its configured directory.
        /// </summary>
        private string Image(ResourceHandle objHandle)
        {
            // Callers append the result unconditionally, e.g. a tab header without an image, so a
            // missing handle or file yields an empty string.
            if (objHandle == null || string.IsNullOrEmpty(objHandle.File))
            {
                return string.Empty;
            }
            // The resource URL is encoded because it lands inside a quoted src attribute.
            return string.Format("<img src=\"{0}\" alt=\"\">", Encode(mobjContext.Server.GetResourceUrl(objHandle)));
        }

        private static string Encode(string strText)
        {
            // Text and attribute values are HTML-encoded so that characters such as <, & and "
            // show as text and can't close an element or attribute.
            return HttpUtility.HtmlEncode(strText);
        }

        #endregion
    }
}
