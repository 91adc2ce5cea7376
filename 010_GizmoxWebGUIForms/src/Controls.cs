/*
 * Declares the forms layer's controls and components as plain state holders. Each property reads
 * or writes one backing field, with no checks or side effects, so a reader always sees the last
 * value set. The collections of tree nodes, status bar panels and menu items are created with
 * their owner. They are offered through getter-only properties, so callers fill them in place
 * rather than replace them. Trees and menus nest through each node's or item's own collection, to
 * any depth. The only behaviour is MenuItem.PerformClick, which raises Click for subscribed
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Common.Extensibility;

namespace Gizmox.WebGUI.Forms
{
    /// <summary>A text label.</summary>
    [MetadataTag("L"), SilverlightControl("Gizmox.WebGUI.Silverlight.Controls.BindableLabel, Gizmox.WebGUI.Silverlight.Controls, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
    public class Label : Control
    {
    }

    /// <summary>A push button; the page posts its name back when clicked.</summary>
    [MetadataTag("B"), SilverlightControl("Gizmox.WebGUI.Silverlight.Controls.BindableButton, Gizmox.WebGUI.Silverlight.Controls, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
    public class Button : Control
    {
    }

    /// <summary>A text box whose text the page posts back.</summary>
    [MetadataTag("TB"), SilverlightControl("Gizmox.WebGUI.Silverlight.Controls.BindableTextBox, Gizmox.WebGUI.Silverlight.Controls, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
    public class TextBox : Control
    {
        /// <summary>
        /// Defaults to the null character '\0'; the setter stores any char as given, with no check.
        /// </summary>
        private char mchrPasswordChar = '\0';

        public char PasswordChar
        {
            get { return mchrPasswordChar; }
            set { mchrPasswordChar = value; }
        }
    }

    /// <summary>A container of controls.</summary>
    public class Panel : Control
    {
    }

    /// <summary>A splitter between docked controls.</summary>
    public class Splitter : Control
    {
    }

    /// <summary>Shows an image.</summary>
    public class PictureBox : Control
    {
        /// <summary>
        /// There is no image until one is set; until then the getter returns null.
        /// </summary>
        private ResourceHandle mobjImage = null;
        private PictureBoxSizeMode menmSizeMode = PictureBoxSizeMode.Normal;

        public ResourceHandle Image
        {
            get { return mobjImage; }
            set { mobjImage = value; }
        }

        public PictureBoxSizeMode SizeMode
        {
            get { return menmSizeMode; }
            set { menmSizeMode = value; }
        }
    }

    /// <summary>A page of a tab control.</summary>
    public class TabPage : Panel
    {
        /// <summary>
        /// This is separate from PictureBox's image field: a tab page holds its own image handle,
        /// which is null until set.
        /// </summary>
        private ResourceHandle mobjImage = null;

        public ResourceHandle Image
        {
            get { return mobjImage; }
            set { mobjImage = value; }
        }
    }

    /// <summary>Shows one of its tab pages (its controls) at a time.</summary>
    public class TabControl : Control
    {
        /// <summary>
        /// Starts at the first page. The setter does not check the value against the number of
        /// pages, so -1 or an index past the end is stored as given.
        /// </summary>
        private int mintSelectedIndex = 0;
        private bool mblnMultiline = false;

        public int SelectedIndex
        {
            get { return mintSelectedIndex; }
            set { mintSelectedIndex = value; }
        }

        public bool Multiline
        {
            get { return mblnMultiline; }
            set { mblnMultiline = value; }
        }
    }

    /// <summary>A tab control drawn as navigation tabs.</summary>
    public class NavigationTabs : TabControl
    {
        /// <summary>
        /// Unlike the other boolean options in this file, this one starts as true.
        /// </summary>
        private bool mblnIsCollapsable = true;

        public bool IsCollapsable
        {
            get { return mblnIsCollapsable; }
            set { mblnIsCollapsable = value; }
        }
    }

    /// <summary>A tree of nodes.</summary>
    public class TreeView : Control
    {
        /// <summary>
        /// Created once per tree. Nodes has no setter, so the same list lives as long as the tree,
        /// and callers add root nodes to it directly.
        /// </summary>
        private TreeNodeCollection mobjNodes = new TreeNodeCollection();

        public TreeNodeCollection Nodes
        {
            get { return mobjNodes; }
        }
    }

    /// <summary>A node of a tree view.</summary>
    public class TreeNode
    {
        /// <summary>
        /// Name and Text start as empty strings, not null, but their setters accept null.
        /// </summary>
        private string mstrName = string.Empty;
        private string mstrText = string.Empty;
        /// <summary>
        /// Each node owns its own child list, which is what lets a tree nest:
        /// tree.Nodes[0].Nodes[0] is a grandchild of the tree.
        /// </summary>
        private TreeNodeCollection mobjNodes = new TreeNodeCollection();

        public string Name
        {
            get { return mstrName; }
            set { mstrName = value; }
        }

        public string Text
        {
            get { return mstrText; }
            set { mstrText = value; }
        }

        public TreeNodeCollection Nodes
        {
            get { return mobjNodes; }
        }
    }

    /// <summary>The nodes of a tree view or a node.</summary>
    public class TreeNodeCollection : List<TreeNode>
    {
    }

    /// <summary>A status bar showing its panels or its text.</summary>
    public class StatusBar : Control
    {
        /// <summary>
        /// Starts false; the panels collection is kept whatever this flag says.
        /// </summary>
        private bool mblnShowPanels = false;
        private StatusBarPanelCollection mobjPanels = new StatusBarPanelCollection();

        public bool ShowPanels
        {
            get { return mblnShowPanels; }
            set { mblnShowPanels = value; }
        }

        public StatusBarPanelCollection Panels
        {
            get { return mobjPanels; }
        }
    }

    /// <summary>A panel of a status bar.</summary>
    public class StatusBarPanel : Component, ISupportInitialize
    {
        private string mstrText = string.Empty;
        private StatusBarPanelAutoSize menmAutoSize = StatusBarPanelAutoSize.None;

        public string Text
        {
            get { return mstrText; }
            set { mstrText = value; }
        }

        public StatusBarPanelAutoSize AutoSize
        {
            get { return menmAutoSize; }
            set { menmAutoSize = value; }
        }

        /// <summary>
        /// Both ISupportInitialize members are empty, so property sets made between BeginInit and
        /// EndInit take effect at once, as they would outside the pair.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>The panels of a status bar.</summary>
    public class StatusBarPanelCollection : List<StatusBarPanel>
    {
    }

    /// <summary>A tool bar.</summary>
    public class ToolBar : Control
    {
        /// <summary>
        /// Every tool bar option starts off: Normal appearance, no image list and all flags false.
        /// </summary>
        private ToolBarAppearance menmAppearance = ToolBarAppearance.Normal;
        private ImageList mobjImageList = null;
        private bool mblnDragHandle = false;
        private bool mblnDropDownArrows = false;
        private bool mblnMenuHandle = false;
        private bool mblnRightToLeft = false;
        private bool mblnShowToolTips = false;

        public ToolBarAppearance Appearance
        {
            get { return menmAppearance; }
            set { menmAppearance = value; }
        }

        public ImageList ImageList
        {
            get { return mobjImageList; }
            set { mobjImageList = value; }
        }

        public bool DragHandle
        {
            get { return mblnDragHandle; }
            set { mblnDragHandle = value; }
        }

        public bool DropDownArrows
        {
            get { return mblnDropDownArrows; }
            set { mblnDropDownArrows = value; }
        }

        public bool MenuHandle
        {
            get { return mblnMenuHandle; }
            set { mblnMenuHandle = value; }
        }

        public bool RightToLeft
        {
            get { return mblnRightToLeft; }
            set { mblnRightToLeft = value; }
        }

        public bool ShowToolTips
        {
            get { return mblnShowToolTips; }
            set { mblnShowToolTips = value; }
        }
    }

    /// <summary>A list of images for a control.</summary>
    public class ImageList : Component
    {
    }

    /// <summary>A form's main menu.</summary>
    public class MainMenu : Control
    {
        private MenuItemCollection mobjMenuItems = new MenuItemCollection();

        public MenuItemCollection MenuItems
        {
            get { return mobjMenuItems; }
        }
    }

    /// <summary>An item of a menu; the page posts its place back when clicked.</summary>
    public class MenuItem : Component
    {
        /// <summary>
        /// Index is only what a caller sets. MenuItemCollection is a plain List, so adding,
        /// inserting or removing items never updates it, and two items can hold the same value.
        /// </summary>
        private int mintIndex = 0;
        private string mstrText = string.Empty;
        private ResourceHandle mobjIcon = null;
        /// <summary>
        /// Each item owns a child list, so menus nest: a top item's MenuItems holds its submenu.
        /// </summary>
        private MenuItemCollection mobjMenuItems = new MenuItemCollection();

        public event EventHandler Click;

        public int Index
        {
            get { return mintIndex; }
            set { mintIndex = value; }
        }

        public string Text
        {
            get { return mstrText; }
            set { mstrText = value; }
        }

        public ResourceHandle Icon
        {
            get { return mobjIcon; }
            set { mobjIcon = value; }
        }

        public MenuItemCollection MenuItems
        {
            get { return mobjMenuItems; }
        }

        /// <summary>
        /// Lets code trigger Click as a user click would. The handlers run synchronously on the
        /// calling thread before PerformClick returns.
        /// </summary>
        public void PerformClick()
        {
            // With no subscribers the event field is null, and invoking it would throw a
            // NullReferenceException. This check makes a click with no handlers do nothing.
            if (Click != null)
            {
                // Passes the item itself as sender and EventArgs.Empty, since a click carries no
                // data.
                Click(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The items of a menu.</summary>
    public class MenuItemCollection : List<MenuItem>
    {
    }
}
