/*
 * Shows an array of arbitrary objects as list rows, reading each column's value by reflection from
 * the property named in that column's Tag. Setting Objects runs Bind, which turns every object
 * into an ExtendedListViewItem through CreateItem and keeps them in mobjItems. In virtual mode
 * (the default), ApplyFilter copies the items that pass the lowercase Filter into
 * mobjFilteredItems, and OnRetrieveVirtualItem serves rows from that list. Check state is kept
 * twice, in Checked and IsChecked; the click, key and binding paths copy one into the other so
 * CheckedObjects can read IsChecked. Column clicks reorder the object array and rebind, keeping
 * the checked objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Gizmox.VSIntegration.Controls
{    
    public class ExtendedListView : ListView
    {
        #region C'Tor

        public ExtendedListView()
        {
            View = View.Details;
            AllowColumnReorder = true;
            FullRowSelect = true;

            // Both lists exist from the start, so CheckedObjects and SelectedObjects return empty
            // arrays before the first Bind instead of failing.
            mobjFilteredItems = new List<ExtendedListViewItem>();
            mobjItems = new List<ExtendedListViewItem>();

            mobjSortOrder = new Dictionary<string, bool>();

            this.ColumnClick += new ColumnClickEventHandler(MobjObjectListView_ColumnClick);
        }        

        #endregion

        #region MobjObjectListView_ColumnClick

        /// <summary>
        /// Sorts by the property named in the clicked column's Tag, using the first object's type
        /// to find it. Values compare as text, so numbers sort by their digits: 10 comes before 9.
        /// </summary>
        void MobjObjectListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Columns without a Tag are not sorted.
            object objTag = Columns[e.Column].Tag;

            if (objTag == null)
            {
                return;
            }

            string strSortBy = objTag.ToString();

            // Nothing happens when no objects are bound or the property does not exist.
            if (mobjObjects != null && mobjObjects.Length > 0)
            {
                PropertyInfo objPropertyInfo = mobjObjects[0].GetType().GetProperty(strSortBy);

                if (objPropertyInfo != null)
                {
                    // The sort is stable, so objects showing the same text keep their original
                    // order.
                    object[] arrSorted = mobjObjects.OrderBy(objObject => ConvertToString(objPropertyInfo.GetValue(objObject, null))).ToArray();

                    // The sorted order is written back into mobjObjects, which is the same array
                    // given to the Objects setter, so the caller's array is reordered too.
                    arrSorted.CopyTo(mobjObjects, 0);

                    // The order alternates per column. On the first click the key is missing, so
                    // the sort is ascending and the stored flag ends up false. On the second click
                    // the flag is false, so the array is reversed (descending) and the flag
                    // becomes true. On the third click it is ascending again.
                    if (!mobjSortOrder.ContainsKey(e.Column.ToString()))
                    {
                        mobjSortOrder[e.Column.ToString()] = true;

                        ExtendedListViewUtils.SetSortIcon(this, e.Column, SortOrder.Ascending);
                    }
                    else
                    {
                        if (!mobjSortOrder[e.Column.ToString()])
                        {
                            Array.Reverse(mobjObjects);

                            ExtendedListViewUtils.SetSortIcon(this, e.Column, SortOrder.Descending);
                        }
                        else
                        {
                            ExtendedListViewUtils.SetSortIcon(this, e.Column, SortOrder.Ascending);
                        }
                    }

                    // After this toggle, the stored value says what the next click does: false
                    // means descending, true means ascending.
                    mobjSortOrder[e.Column.ToString()] = !mobjSortOrder[e.Column.ToString()];

                    // Items are rebuilt from scratch; the check marks the user set are put back.
                    object[] arrCheckedObjects = CheckedObjects;

                    // Bind replaces every item, so the checked objects have to be read before it
                    // runs.
                    Bind();

                    CheckedObjects = arrCheckedObjects;

                    Refresh();
                }
            }
        }

        #endregion

        #region OnDrawColumnHeader

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            base.OnDrawColumnHeader(e);

            e.DrawDefault = true;
        }
        #endregion

        #region OnDrawItem

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);
            
            if (this.CheckBoxes)
            {
                // Checkbox lists use default drawing. Unchecked items get Checked set to true and
                // then back to false, which leaves their final state unchanged.
                e.DrawDefault = true;

                if (!e.Item.Checked)
                {
                    e.Item.Checked = true;

                    e.Item.Checked = false;
                }
            }
        }
        #endregion

        #region OnMouseClick

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // Only owner-drawn checkbox lists handle the check here. Bind turns on OwnerDraw only
            // in virtual mode when CheckBoxes is set.
            if (this.CheckBoxes && this.OwnerDraw)
            {
                ListView objListView = this;

                ExtendedListViewItem objItem = objListView.GetItemAt(e.X, e.Y) as ExtendedListViewItem;

                if (objItem != null)
                {
                    // A click that lands less than 16 pixels right of the item's left edge counts
                    // as a click on the check box. Clicks further right do not change the check.
                    if (e.X < (objItem.Bounds.Left + 16))
                    {
                        objItem.Checked = !objItem.Checked;

                        // IsChecked is what CheckedObjects reads, so it has to follow every
                        // toggle.
                        objItem.IsChecked = objItem.Checked;

                        objListView.Invalidate(objItem.Bounds);

                        // The ItemChecked event is raised by hand after toggling Checked here.
                        OnItemChecked(new ItemCheckedEventArgs(objItem));
                    }
                }
            }
        }
        #endregion

        #region OnKeyDown

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Space toggles the check only when exactly one row is selected. In virtual mode,
            // Items[index] returns an item through OnRetrieveVirtualItem.
            if (e.KeyCode == Keys.Space && SelectedIndices.Count == 1)
            {
                ExtendedListViewItem objItem = Items[SelectedIndices[0]] as ExtendedListViewItem;

                if (objItem != null)
                {
                    objItem.Checked = !objItem.Checked;

                    objItem.IsChecked = objItem.Checked;

                    Invalidate(objItem.Bounds);

                    OnItemChecked(new ItemCheckedEventArgs(objItem));
                }
            }
        }
        #endregion

        #region OnMouseDoubleClick

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            // A double-click does not toggle the check. It copies the current Checked value into
            // IsChecked and raises ItemChecked.
            if (this.OwnerDraw && mblnUseVirtualList)
            {
                ListView objListView = this;

                ExtendedListViewItem objItem = objListView.GetItemAt(e.X, e.Y) as ExtendedListViewItem;

                if (objItem != null)
                {                    
                    objListView.Invalidate(objItem.Bounds);

                    objItem.IsChecked = objItem.Checked;

                    OnItemChecked(new ItemCheckedEventArgs(objItem));
                }
            }
        }
        #endregion

        #region OnRetirveVirtualItem

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            base.OnRetrieveVirtualItem(e);

            // The index is valid because ApplyFilter sets VirtualListSize to the filtered count,
            // so the control never asks for rows past the end of mobjFilteredItems.
            e.Item = mobjFilteredItems[e.ItemIndex];
        }
        #endregion

        #region ApplyFilter

        /// <summary>
        /// Rebuilds the visible subset from every bound item, keeping the original order. It has no
        /// effect in non-virtual mode, so Filter changes nothing shown there.
        /// </summary>
        private void ApplyFilter()
        {
            if (mblnUseVirtualList)
            {
                mobjFilteredItems.Clear();

                foreach(ExtendedListViewItem objItem in mobjItems)
                {
                    if (!IsFiltered(objItem))
                    {
                        mobjFilteredItems.Add(objItem);
                    }
                }

                VirtualListSize = mobjFilteredItems.Count;
            }
        }
        #endregion

        #region Bind

        /// <summary>
        /// Drops all earlier items and rebuilds them from mobjObjects, which must not be null
        /// because foreach over a null array throws. Objects that produce no item, because no
        /// column has a string Tag, are skipped.
        /// </summary>
        public void Bind()
        {
            mobjFilteredItems = new List<ExtendedListViewItem>();
            mobjItems = new List<ExtendedListViewItem>();

            if (mblnUseVirtualList)
                {
                VirtualMode = true;

                // Owner drawing is enabled only for checkbox lists, and it lets OnMouseClick
                // handle the check box.
                OwnerDraw  = this.CheckBoxes;

                foreach (object objObject in mobjObjects)
                {
                    ExtendedListViewItem objItem = CreateItem(objObject);

                    if (objItem != null)
                    {
                        mobjItems.Add(objItem);
                        
                    }
                }

                // In virtual mode the filter decides which items appear. In the other branch every
                // item is added to Items without filtering.
                ApplyFilter();
            }
            else
            {
                VirtualMode = false;

                OwnerDraw = false;

                Items.Clear();

                foreach (object objObject in mobjObjects)
                {
                    ExtendedListViewItem objItem = CreateItem(objObject);

                    if(objItem != null)
                    {
                        mobjItems.Add(objItem);

                        mobjFilteredItems.Add(objItem);

                        Items.Add(objItem);
                    }
                }
            }
        }
        #endregion

        #region ConvertToString

        /// <summary>
        /// A null value becomes an empty string, so missing values show as blank cells and sort
        /// first.
        /// </summary>
        private string ConvertToString(object objValue)
        {
            if (objValue != null)
            {
                if (objValue is string)
                {
                    return (string)objValue;
                }
                else return objValue.ToString();
            }
            else return String.Empty;
        }
        #endregion

        #region CreateItem

        /// <summary>
        /// The first column whose Tag is a non-empty string supplies the item text, and each later
        /// tagged column adds one sub-item. For columns tagged "Name" and "Size" and an object with
        /// Name "a" and Size 3, the item text is "a" and its sub-item is "3". Columns without a
        /// string Tag add nothing, so with no tagged column the result is null.
        /// </summary>
        private ExtendedListViewItem CreateItem(object objObject)
        {
            ExtendedListViewItem objItem = null;

            foreach (ColumnHeader objColumn in Columns)
            {
                string strColumnName = objColumn.Tag as string;

                if (!string.IsNullOrEmpty(strColumnName))
                {
                    PropertyInfo objPropertyInfo = objObject.GetType().GetProperty(strColumnName);

                    if (objItem == null)
                    {
                        if (objPropertyInfo != null)
                        {
                            objItem = new ExtendedListViewItem(ConvertToString(objPropertyInfo.GetValue(objObject, null)));
                        }
                        else
                        {
                            objItem = new ExtendedListViewItem(string.Empty);
                        }

                        // The check state, Tag, indent and image key are set only once, when the
                        // item is first created.
                        if (!string.IsNullOrEmpty(CheckBoxBindingProperty))
                        {
                            PropertyInfo objCheckBoxPropertyInfo = objObject.GetType().GetProperty(CheckBoxBindingProperty);
                            if (objCheckBoxPropertyInfo != null)
                            {
                                // Convert.ToBoolean turns the bound property value into the
                                // initial check state. IsChecked is then set to the same value.
                                objItem.Checked = Convert.ToBoolean(objCheckBoxPropertyInfo.GetValue(objObject, null));

                                objItem.IsChecked = objItem.Checked;
                            }                            
                        }

                        // Tag holds the source object, which is what CheckedObjects and
                        // SelectedObjects return and match against.
                        objItem.Tag = objObject;

                        if (!string.IsNullOrEmpty(mstrIndentMember))
                        {
                            PropertyInfo objIndentMemberPropertyInfo = objObject.GetType().GetProperty(mstrIndentMember);
                            if (objIndentMemberPropertyInfo != null)
                            {
                                try
                                {
                                    // A value that is not a boxed int makes the cast throw, and
                                    // the indent then falls back to 0.
                                    objItem.IndentCount = (int)objIndentMemberPropertyInfo.GetValue(objObject, null);
                                }
                                catch
                                {
                                    objItem.IndentCount = 0;
                                }
                            }
                            else
                            {
                                objItem.IndentCount = 0;
                            }
                        }
                        else
                        {
                            objItem.IndentCount = 0;
                        }
    
                        if (!string.IsNullOrEmpty(mstrImageKeyMember))
                        {
                            PropertyInfo objImageMemberPropertyInfo = objObject.GetType().GetProperty(mstrImageKeyMember);
                            if (objImageMemberPropertyInfo != null)
                            {
                                try
                                {
                                    // A value that is not a string, or a failing getter, leaves
                                    // ImageKey at its default.
                                    objItem.ImageKey = (string)objImageMemberPropertyInfo.GetValue(objObject, null);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        if (objPropertyInfo != null)
                        {
                            objItem.SubItems.Add(ConvertToString(objPropertyInfo.GetValue(objObject, null)));
                    }
                    else
                    {
                            // A missing property still adds an empty sub-item, so later tagged
                            // columns keep their positions.
                            objItem.SubItems.Add("");
                        }
                    }

                }

            }

            return objItem;
        }
        #endregion

        #region IsFiltered

        /// <summary>
        /// Returns true when the item should be hidden. An empty or null filter hides nothing.
        /// Otherwise the item stays if any sub-item, including the first one that holds the item
        /// text, contains the filter ignoring case. For example, filter "Ab" is stored as "ab", and
        /// "CABLE" lowercases to "cable", so it stays.
        /// </summary>
        private bool IsFiltered(ExtendedListViewItem objItem)
        {
            if (string.IsNullOrEmpty(mstrFilter))
            {
                return false;
            }

            foreach (ListViewItem.ListViewSubItem objSubItem in objItem.SubItems)
            {
                if (objSubItem.Text.ToLowerInvariant().Contains(mstrFilter))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region UseVirtualList

        /// <summary>
        /// Read by Bind to choose virtual or normal mode, so changing it takes effect only on the
        /// next Bind.
        /// </summary>
        private bool mblnUseVirtualList = true;

        [DefaultValue(true)]
        public bool UseVirtualList
        {
            get
            {
                return mblnUseVirtualList;
            }
            set
            {
                mblnUseVirtualList = value;
            }
        }

        #endregion UseVirtualList

        #region Filter

        /// <summary>
        /// Always lowercase once set, because IsFiltered compares it against lowercased text.
        /// </summary>
        private string mstrFilter = null;

        public string Filter
        {
            get
            {
                return mstrFilter;
            }
            set
            {
                if (value != null)
                {
                    mstrFilter = value.ToLowerInvariant();
                }
                else
                {
                    // After a null is assigned, the getter returns an empty string rather than
                    // null.
                    mstrFilter = string.Empty;
                }

                // The filter is applied straight away, without rebinding.
                ApplyFilter();
            }
        }

        /// <summary>
        /// Returning false keeps the designer from writing this property into generated code. The
        /// other ShouldSerialize methods do the same for their properties.
        /// </summary>
        private bool ShouldSerializeFilter()
        {
            return false;
        }
        #endregion Filter

        #region Objects

        private object[] mobjObjects = null;

        public object[] Objects
        {
            get
            {
                return mobjObjects;
            }
            set
            {
               // The array is stored by reference and bound at once, so assigning null makes Bind
               // throw.
               mobjObjects = value;

               Bind();                
            }
        }

        private bool ShouldSerializeObjects()
        {
            return false;
        }
        #endregion Objects

        #region CheckedObjects

        public object[] CheckedObjects
        {
            get
            {
                List<object> objItems = new List<object>();

                // Reads every bound item, including ones hidden by the filter, and uses IsChecked
                // rather than Checked.
                foreach (ExtendedListViewItem objItem in mobjItems)
                {
                    if (objItem.IsChecked)
                    {
                        objItems.Add(objItem.Tag);
                    }
                }
                
                return objItems.ToArray();
            }
            set
            {
                List<object> objItems = new List<object> ();
                
                // AddRange throws on a null array. Objects are matched with List.Contains, which
                // uses Equals against each item's Tag.
                objItems.AddRange(value);

                foreach (ExtendedListViewItem objItem in mobjItems)
                {
                    objItem.Checked = objItems.Contains(objItem.Tag);

                    // Every item is updated, so objects not in the array become unchecked.
                    objItem.IsChecked = objItem.Checked;
                }
            }
        }

        private bool ShouldSerializeCheckedObjects()
        {
            return false;
        }
        #endregion CheckedObjects

        #region SelectedObjects

        public object[] SelectedObjects
        {
            get
            {                
                List<object> objItems = new List<object>();

                foreach (ExtendedListViewItem objItem in mobjItems)
                {
                    try
                    {
                        // Items hidden by the filter are left out, and an exception on any single
                        // item is ignored so the rest are still collected.
                        if (objItem.Selected && !IsFiltered(objItem))
                        {
                            objItems.Add(objItem.Tag);
                        }
                    }
                    catch { }
                }

                return objItems.ToArray();
            }
            set
            {
                List<object> objItems = new List<object>();

                objItems.AddRange(value);

                foreach (ExtendedListViewItem objItem in mobjItems)
                {
                    // Objects not in the given array are deselected, and matching uses Equals
                    // against Tag.
                    objItem.Selected = objItems.Contains(objItem.Tag);
                }
            }
        }

        private bool ShouldSerializeSelectedObjects()
        {
            return false;
        }
        #endregion SelectedObjects

        #region CheckBoxBindingProperty

        /// <summary>
        /// Read only while items are built in CreateItem, so a change needs a rebind before it
        /// shows.
        /// </summary>
        private string mblnCheckBoxBindingProperty = string.Empty;

        public string CheckBoxBindingProperty
        {
            get { return mblnCheckBoxBindingProperty; }
            set { mblnCheckBoxBindingProperty = value; }
        }

        #endregion CheckBoxBindingProperty

        #region IndentMember

        /// <summary>
        /// Names an int property that CreateItem reads into IndentCount. A null or missing name
        /// gives an indent of 0.
        /// </summary>
        private string mstrIndentMember = null;

        [DefaultValue(null)]
        public string IndentMember
        {
            get
            {
                return mstrIndentMember;
            }
            set
            {
                mstrIndentMember = value;
            }
        }
        #endregion IndentMember

        #region ImageKeyMember

        /// <summary>
        /// Names a string property that CreateItem reads into ImageKey. Changes apply only at the
        /// next Bind.
        /// </summary>
        private string mstrImageKeyMember = null;

        [DefaultValue(null)]
        public string ImageKeyMember
        {
            get
            {
                return mstrImageKeyMember;
            }
            set
            {
                mstrImageKeyMember = value;
            }
        }
        #endregion ImageKeyMember

        #region Fields

        /// <summary>
        /// Maps a column index, written as a string, to the direction of that column's next sort. A
        /// missing key means ascending.
        /// </summary>
        private Dictionary<string, bool> mobjSortOrder = null;

        /// <summary>
        /// The rows served in virtual mode: the items that pass the filter. In non-virtual mode it
        /// holds every item.
        /// </summary>
        private List<ExtendedListViewItem> mobjFilteredItems = null;
        
        /// <summary>
        /// Every item built by the last Bind, in object order, whatever the filter.
        /// </summary>
        private List<ExtendedListViewItem> mobjItems = null;
        #endregion Fields       
    }
}
