#region Using Directives

using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Data;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Silverlight.App;
using Gizmox.WebGUI.Silverlight.Communication.Convertors;
using Gizmox.WebGUI.Silverlight.State;

#endregion

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// PropertyGridEntry control.
    /// Represents a control that has header a group of child controls
    /// and presentor.  
    /// </summary>
    public class BindablePropertyGridEntry : BindableHeaderedItemsControl
    {
        #region Global Members

        /// <summary>
        /// Registered without a default value, so the bool default of false applies until the
        /// "Delegate.IsCategory" binding delivers a value, and the change callback fires only when
        /// the value actually differs.
        /// </summary>
        public static DependencyProperty IsCategoryProperty = DependencyProperty.Register(
            "IsCategory",
            typeof(bool),
            typeof(BindablePropertyGridEntry),
            new PropertyChangedCallback(OnIsCategoryPropertyChanged));

        /// <summary>
        /// The enum default applies until the "Delegate.EditorType" binding resolves, so the editor
        /// button stays in whatever state it had until a real change arrives.
        /// </summary>
        public static DependencyProperty EditorTypeProperty = DependencyProperty.Register(
            "EditorType",
            typeof(BindablePropertyGridEditorType),
            typeof(BindablePropertyGridEntry),
            new PropertyChangedCallback(OnEditorTypePropertyChanged));

        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            "Content",
            typeof(object),
            typeof(BindablePropertyGridEntry),
            new PropertyChangedCallback(OnContentPropertyChanged));

        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register(
            "ContentTemplate",
            typeof(DataTemplate),
            typeof(BindablePropertyGridEntry),
            new PropertyChangedCallback(OnContentTemplatePropertyChanged));

        /// <summary>
        /// Nothing in this class sets or binds IsActivated, so the value has to come from outside,
        /// and the read-only IsActivated accessor means it must be set through SetValue on this
        /// property.
        /// </summary>
        public static readonly DependencyProperty IsActivatedProperty = DependencyProperty.Register(
            "IsActivated",
            typeof(bool),
            typeof(BindablePropertyGridEntry),
            new PropertyChangedCallback(OnIsActivatedPropertyChanged));

        /// <summary>
        /// The property is registered under the name "Enabled" rather than "IsEnabled", and it
        /// hides the inherited IsEnabled, so setting it does not disable the control itself.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            "Enabled",
            typeof(bool),
            typeof(BindablePropertyGridEntry),
            new PropertyChangedCallback(OnIsEnabledPropertyChanged));

        /// <summary>
        /// Holds the parent grid item.
        /// </summary>
        private Object mobjGridParent;

        /// <summary>
        /// Holds the 'Category State' storyboard for 'Category' boolean value toggle.
        /// The 'Category State' change the entry visuals.
        /// </summary>
        private Storyboard mobjCategoryState;

        /// <summary>
        /// Holds the 'Item State' storyboard for 'Category' boolean value toggle.
        /// The 'Item State' change the entry visuals.
        /// </summary>
        private Storyboard mobjItemState;

        /// <summary>
        /// Holds the entry value element.
        /// </summary>
        private FrameworkElement mobjEntryValue;

        /// <summary>
        /// Holds the entry label element.
        /// </summary>
        private FrameworkElement mobjEntryLabel;

        /// <summary>
        /// Holds the label column.
        /// </summary>
        private ColumnDefinition mobjLabelColumn;

        /// <summary>
        /// Holds the value column.
        /// </summary>
        private ColumnDefinition mobjValueColumn;

        /// <summary>
        /// The 'items' panel.
        /// </summary>
        private Panel mobjItemsRootElement;

        /// <summary>
        /// The editor button.
        /// </summary>
        private Button mobjEditorButton;

        /// <summary>
        /// Holds the nested level. 
        /// </summary>
        private int mintLevel;

        #endregion

        #region C'Tor
        
        /// <summary>
        /// Initializes the static members for the <see cref="BindablePropertyGridEntry"/>.
        /// </summary>
        static BindablePropertyGridEntry()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindablePropertyGridEntry"/> class.
        /// The C'Tor.
        /// </summary>
        /// <param name="intLevel">The nested level.</param>
        public BindablePropertyGridEntry(int intLevel)
        {
            //Set the nested level
            this.mintLevel = intLevel;

            //Apply the theme
            ThemeManager.ApplyTheme(this);

            //Binding mechanism
            this.DataContext = null;
            // The delegate has to be attached before the bindings below, because the "Delegate.*"
            // paths resolve against it.
            BindingManager.SetDelegate(this, typeof(BindablePropertyGridEntryDelegate));
            // Child entries come from the state's "Components" collection, and each child
            // container is created one level deeper by GetContainerForItemOverride.
            this.SetBinding(BindableHeaderedItemsControl.ItemsSourceProperty, new Binding { Path = new PropertyPath("Components") });
            this.SetBinding(ContentProperty, new Binding { Path = new PropertyPath("Value") });
            // The header is bound to the delegate object itself, so the header template binds to
            // delegate members such as Text and ExpanderVisible.
            this.SetBinding(BindableHeaderedItemsControl.HeaderProperty, new Binding { Path = new PropertyPath("Delegate") });
            this.SetBinding(IsCategoryProperty, new Binding { Path = new PropertyPath("Delegate.IsCategory") });
            this.SetBinding(EditorTypeProperty, new Binding { Path = new PropertyPath("Delegate.EditorType") });
            this.SetBinding(IsEnabledProperty, new Binding { Path = new PropertyPath("Enabled") });

            // This handler marks every unhandled mouse-down as handled, so any parent grid or
            // entry never sees clicks that start inside this entry.
            this.MouseLeftButtonDown += OnGridEntryMouseDown;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the entry is a category.
        /// Category has different visuals than regular entry.
        /// </summary>
        public bool IsCategory
        {
            get
            {
                return (bool)this.GetValue(IsCategoryProperty);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the entry is activated.
        /// </summary>
        public bool IsActivated
        {
            get
            {
                return (bool)this.GetValue(IsActivatedProperty);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the entry is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return (bool)this.GetValue(IsEnabledProperty);
            }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        public object Content
        {
            get
            {
                return base.GetValue(ContentProperty);
            }
            set
            {
                base.SetValue(ContentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the type of the editor to show.
        /// </summary>
        public BindablePropertyGridEditorType EditorType
        {
            get
            {
                return (BindablePropertyGridEditorType)base.GetValue(EditorTypeProperty);
            }
            set
            {
                base.SetValue(EditorTypeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Content template.
        /// </summary>
        public DataTemplate ContentTemplate
        {
            get
            {
                return (DataTemplate)base.GetValue(ContentTemplateProperty);
            }
            set
            {
                base.SetValue(ContentTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the parent grid item.
        /// </summary>
        internal object GridParent
        {
            get
            {
                return this.mobjGridParent;
            }
            set
            {
                this.mobjGridParent = value;
            }
        }

        /// <summary>
        /// Gets the parent entry.
        /// </summary>
        private BindablePropertyGridEntry ParentPropertyGridEntry
        {
            get
            {
                return this.mobjGridParent as BindablePropertyGridEntry;
            }
        }

        /// <summary>
        /// Gets the parent grid item.
        /// </summary>
        private BindablePropertyGrid PropertyGrid
        {
            get
            {
                //Check if there is parent entry
                var objParentGridEntry = this.ParentPropertyGridEntry;
                if (objParentGridEntry != null)
                {
                    //Check if there is a property grid
                    var objPropertyGrid = objParentGridEntry.PropertyGrid;
                    if (objPropertyGrid != null)
                    {
                        return objPropertyGrid;
                    }
                }

                // An entry nested in another entry resolves the grid through its parent chain, and
                // only a top-level entry reads its grid directly from GridParent. Null is returned
                // when neither is found.
                return this.mobjGridParent as BindablePropertyGrid;
            }
        }
        #endregion

        #region BindablePropertyGridEntryDelegate class
        
        /// <summary>
        /// The binding delegate.
        /// </summary>
        public class BindablePropertyGridEntryDelegate: BindingDelegate
        {
            /// <summary>
            /// Gets a value indicating whether this entry item is a category.
            /// </summary>
            public bool IsCategory
            {
                get
                {
                    // An entry is a category when the "TP" attribute equals "C".
                    return base.IsAttribute("TP", "C");
                }
            }

            /// <summary>
            /// Gets a value indicating the type of editor to activate.
            /// </summary>
            public BindablePropertyGridEditorType EditorType
            {
                get
                {
                    // "TP" defaults to "0". "C" (category) and any unknown code map to None, so
                    // only "B" and "D" ever get an editor button.
                    string strType = base.GetValue("TP", "0");
                    switch (strType)
                    {
                        case "C":
                            break;
                        case "B":
                            return BindablePropertyGridEditorType.Dialog;
                        case "D":
                            return BindablePropertyGridEditorType.DropDown;
                    }

                    return BindablePropertyGridEditorType.None;
                }
            }

            /// <summary>
            /// Gets the entry value.
            /// </summary>
            public string Text
            {
                get
                {
                    return this.State.Text;
                }
            }

            /// <summary>
            /// Gets the visibility of the item expander. 
            /// If the current item is a category and have sub items then
            /// the expander element should be visible.
            /// </summary>
            public Visibility ExpanderVisible
            {
                get
                {
                    if(this.State != null)
                    {
                        // The cast assumes the bound state is a ComponentState, and the expander
                        // is shown only when there is at least one child component.
                        return ((ComponentState)this.State).Components.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
                    }

                    return Visibility.Collapsed;
                }
            }

            /// <summary>
            /// Gets a value indicating whether the control is enabled.
            /// </summary>
            public bool Enabled
            {
                get
                {
                    // An entry counts as enabled when the "En" attribute is absent.
                    return base.GetValue("En", true);
                }

            }
        }
        #endregion
        
        #region Dependency Property Callback Delegates
        
        /// <summary>
        /// Called when IsActivated is changed.
        /// </summary>
        /// <param name="d">
        /// The DependencyObject on which the property has changed.
        /// </param>
        /// <param name="e">
        /// Event data that is issued by any event that tracks changes to the
        /// effective value of this property.
        /// </param>
        private static void OnIsActivatedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objEntry = d as BindablePropertyGridEntry;            
            if (objEntry != null)
            {
                objEntry.OnIsActivatedChanged((bool)e.OldValue, (bool)e.NewValue);
            }
        }

        /// <summary>
        /// Called when IsActivated Property is changed.
        /// </summary>
        /// <param name="blnOldIsActivated">The old IsActivated value.</param>
        /// <param name="blnNewIsActivated">The new IsActivated value.</param>
        protected virtual void OnIsActivatedChanged(bool blnOldIsActivated, bool blnNewIsActivated)
        {
            //Update the editor
            this.UpdateEditorButton(this.EditorType);

            //Check if entry activated the raise an event
            if (blnNewIsActivated == true)
            {
                //Activated event
                BindingManager.CreateEvent(this, "Activated", true);
                // Raised right away rather than queued, so the server learns about activation on
                // the same click. Deactivation sends nothing.
                BindingManager.RaiseEvents();
            }
        }

        /// <summary>
        /// Called when IsCategory is changed.
        /// </summary>
        /// <param name="d">
        /// The DependencyObject on which the property has changed.
        /// </param>
        /// <param name="e">
        /// Event data that is issued by any event that tracks changes to the
        /// effective value of this property.
        /// </param>
        private static void OnIsCategoryPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objEntry = d as BindablePropertyGridEntry;            
            if (objEntry != null)
            {
                objEntry.OnIsCategoryChanged((bool)e.OldValue, (bool)e.NewValue);
            }
        }

        /// <summary>
        /// Called when IsCategory Property is changed.
        /// </summary>
        /// <param name="blnOldIsCategory">The old IsCategory value.</param>
        /// <param name="blnNewIsCategory">The new IsCategory value.</param>
        protected virtual void OnIsCategoryChanged(bool blnOldIsCategory, bool blnNewIsCategory)
        {
            this.UpdateVisuals(blnNewIsCategory);
        }

        /// <summary>
        /// Called when ContentTemplate is changed.
        /// </summary>
        /// <param name="d">
        /// The DependencyObject on which the property has changed.
        /// </param>
        /// <param name="e">
        /// Event data that is issued by any event that tracks changes to the
        /// effective value of this property.
        /// </param>
        private static void OnContentTemplatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var handler = d as BindablePropertyGridEntry;
            if (handler != null)
            {
                handler.OnContentTemplateChanged(e.OldValue as DataTemplate, e.NewValue as DataTemplate);
            }
        }

        /// <summary>
        /// Called when ContentTemplate properyty is changed.
        /// </summary>
        /// <param name="objOldContentTemplate">The old ContentTemplate value.</param>
        /// <param name="objNewContentTemplate">The new ContentTemplate value.</param>
        protected virtual void OnContentTemplateChanged(DataTemplate objOldContentTemplate, DataTemplate objNewContentTemplate)
        {
        }
                
        /// <summary>
        /// Called when Content is changed.
        /// </summary>
        /// <param name="d">
        /// The DependencyObject on which the property has changed.
        /// </param>
        /// <param name="e">
        /// Event data that is issued by any event that tracks changes to the
        /// effective value of this property.
        /// </param>
        private static void OnContentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objEntry = d as BindablePropertyGridEntry;
            if (objEntry != null)
            {
                objEntry.OnContentChanged(e.OldValue, e.NewValue);
            }
        }

        /// <summary>
        /// Called when Content properyty is changed.
        /// </summary>
        /// <param name="objOldContent">The old Content value.</param>
        /// <param name="objNewContent">The new Content value.</param>
        protected virtual void OnContentChanged(object objOldContent, object objNewContent)
        {
        }

        /// <summary>
        /// Called when EditorType is changed.
        /// </summary>
        /// <param name="d">
        /// The DependencyObject on which the property has changed.
        /// </param>
        /// <param name="e">
        /// Event data that is issued by any event that tracks changes to the
        /// effective value of this property.
        /// </param>
        private static void OnEditorTypePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objEntry = d as BindablePropertyGridEntry;            
            if (objEntry != null)
            {
                objEntry.OnEditorTypeChanged((BindablePropertyGridEditorType)e.OldValue, (BindablePropertyGridEditorType)e.NewValue);
            }
        }

        /// <summary>
        /// Called when EditorType Property is changed.
        /// </summary>
        /// <param name="enmOldEditorType">The old EditorType value.</param>
        /// <param name="enmNewEditorType">The new EditorType value.</param>
        protected virtual void OnEditorTypeChanged(BindablePropertyGridEditorType enmOldEditorType, BindablePropertyGridEditorType enmNewEditorType)
        {
            //Update the editor
            this.UpdateEditorButton(enmNewEditorType);
        }

        /// <summary>
        /// Called when IsEnabled is changed.
        /// </summary>
        /// <param name="d">
        /// The DependencyObject on which the property has changed.
        /// </param>
        /// <param name="e">
        /// Event data that is issued by any event that tracks changes to the
        /// effective value of this property.
        /// </param>
        private static void OnIsEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objItem = d as BindablePropertyGridEntry;            
            if (objItem != null)
            {
                objItem.OnIsEnabledChanged((bool)e.OldValue, (bool)e.NewValue);
            }
        }

        /// <summary>
        /// Called when IsEnabled Property is changed.
        /// </summary>
        /// <param name="blnOldIsEnabled">The old IsEnabled value.</param>
        /// <param name="blnNewIsEnabled">The new IsEnabled value.</param>
        protected virtual void OnIsEnabledChanged(bool blnOldIsEnabled, bool blnNewIsEnabled)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Updates the boolean flag visual values.
        /// </summary>
        /// <param name="blnIsCategory">Indicating whether the entry is category.</param>
        private void UpdateVisuals(bool blnIsCategory)
        {
            if (blnIsCategory)
            {
                if (this.mobjCategoryState != null)
                {
                    this.mobjCategoryState.Begin();
                }
                
                //Special changes for the category mode
                if(this.mobjEntryLabel != null && this.mobjEntryValue != null)
                {
                    // A category shows no value: its label spans both the label and the value
                    // columns. Item mode below undoes both changes.
                    this.mobjEntryValue.Visibility = Visibility.Collapsed;
                    Grid.SetColumnSpan(this.mobjEntryLabel, 2);
                }    
            }
            else
            {                
                if (this.mobjItemState != null)
                {
                    this.mobjItemState.Begin();
                }

                //Special changes for the item mode
                if (this.mobjEntryLabel != null && this.mobjEntryValue != null)
                {
                    this.mobjEntryValue.Visibility = Visibility.Visible;
                    Grid.SetColumnSpan(this.mobjEntryLabel, 1);
                }    
            }
        }

        /// <summary>
        /// Called when entry getting ready for rendering.
        /// For better performence some elements must quarantee to get initialized only once. e.g. binding elements.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Get template elements
            this.mobjEntryValue = this.GetTemplateChild("EntryValue") as FrameworkElement;
            this.mobjEntryLabel = this.GetTemplateChild("EntryLabel") as FrameworkElement;
            var objEntryHeader = this.GetTemplateChild("EntryHeader") as ContentPresenter;

            //Check if the entry header can be calculated
            if (objEntryHeader != null)
            {
                // Levels 0 and 1 get no indent, while deeper levels are indented by 10 pixels per
                // level. For example, level 3 gives a left margin of 30.
                var intLevel = this.mintLevel < 2 ? 0 : this.mintLevel;
                objEntryHeader.Margin = new Thickness(10 * intLevel, 0, 0, 0);
            }

            this.mobjItemsRootElement = this.GetTemplateChild("ItemsRootElement") as Panel;

            if (this.mobjItemsRootElement != null)
            {
                if(this.IsCategory)
                {
                    // Only categories force their children panel open when the template is
                    // applied. For other entries the panel keeps the visibility the template gives
                    // it.
                    this.mobjItemsRootElement.Visibility = Visibility.Visible;
                }
            }

            this.mobjLabelColumn = this.GetTemplateChild("LabelColumn") as ColumnDefinition;
            this.mobjValueColumn = this.GetTemplateChild("ValueColumn") as ColumnDefinition;
            var blnIsEnabled = this.IsEnabled;

            //Initialize open editor button
            this.mobjEditorButton = this.GetTemplateChild("EditorButton") as Button;
            if (this.mobjEditorButton != null)
            {
                ThemeManager.ApplyTheme(this.mobjEditorButton);
                // A newly applied template has a fresh button, so the handler is attached to that
                // instance.
                this.mobjEditorButton.Click += OnEditorButtonClick;

                this.UpdateEditorButton(this.EditorType);
            }

            //Get visual states
            var objRootElement = this.GetTemplateChild("RootElement") as FrameworkElement;
            if (objRootElement != null)
            {
                this.mobjCategoryState = objRootElement.Resources["Category State"] as Storyboard;
                this.mobjItemState = objRootElement.Resources["Item State"] as Storyboard;
            }

            // Runs after the storyboards are fetched; otherwise the initial category or item state
            // would not animate. The IsCategory callback may already have fired before the
            // template existed, so the visuals are re-applied here.
            this.UpdateVisuals(this.IsCategory);
        }

        /// <summary>
        /// Handles the MouseDown event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnGridEntryMouseDown(object sender, MouseButtonEventArgs e)
        {
            //Check if event was handled
            if (!e.Handled)
            {
                // Marked handled at once so that ancestor entries do not also toggle or activate
                // on the same click.
                e.Handled = true;
                var objElement = e.Source as FrameworkElement;
                if (objElement != null && objElement.Name == "ExpanderElement")
                {
                    // Assumes ItemsRootElement is present in the template whenever an
                    // ExpanderElement exists; with no such panel this line throws.
                    if(this.mobjItemsRootElement.Visibility == Visibility.Visible)
                    {
                        this.mobjItemsRootElement.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.mobjItemsRootElement.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    // Clicking an entry that is already activated does nothing. Activation itself
                    // is delegated to the grid so that it can manage which entry is active.
                    if (this.IsActivated == false)
                    {
                        //Handle the event
                        e.Handled = true;

                        //Check if there is an actual grid
                        var objPropertyGrid = this.PropertyGrid;
                        if (objPropertyGrid != null)
                        {
                            //Activate
                            objPropertyGrid.SetActivate(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when the editor button clicked.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected void OnEditorButtonClick(object sender, RoutedEventArgs e)
        {
            // Raised immediately so the server opens the matching Dialog or DropDown editor.
            BindingManager.CreateEvent(this, "NavigateEditor", true);
            BindingManager.RaiseEvents();
        }

        /// <summary>
        /// Overrides the GetContainerForItemOverride method. Provide an actual BindablePropertyGridEntry when requested.
        /// </summary>
        /// <returns>Returns a BindablePropertyGridEntry object.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Each child is created one level deeper, which drives the header indent in
            // OnApplyTemplate.
            return new BindablePropertyGridEntry(this.mintLevel+1);
        }

        /// <summary>
        /// Overrides the PrepareContainerForItemOverride method. Prepare the BindablePropertyGridEntry when requested.
        /// </summary>
        /// <param name="element">Element container.</param>
        /// <param name="item">The item.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var objGridItem = element as BindablePropertyGridEntry;
            if (objGridItem != null)
            {
                // Links the child to this entry so its PropertyGrid lookup can walk up the chain
                // to the grid.
                objGridItem.GridParent = this;
            }
        }

        /// <summary>
        /// Updates the editor button by using the active editor type.
        /// </summary>
        /// <param name="enmEditorType">The active editor type.</param>
        private void UpdateEditorButton(BindablePropertyGridEditorType enmEditorType)
        {
            if (this.mobjEditorButton != null)
            {
                // The button shows only on the activated entry, and only for Dialog or DropDown
                // editors.
                if (enmEditorType != BindablePropertyGridEditorType.None && this.IsActivated)
                {
                    this.mobjEditorButton.Visibility = Visibility.Visible;
                }
                else
                {
                    this.mobjEditorButton.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion
    }
}
