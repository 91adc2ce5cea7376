/*
 * Text box whose text and settings mirror attributes held by BindingManager, and which reports
 * edits back to it as events. Bind runs ApplyBindings, which installs a TextBoxBindingDelegate and
 * binds the dependency properties to its typed properties; their change callbacks rebuild the mask
 * controller, the border and the multi-line setup. Focus and key handlers compare the text with
 * the stored "TX" attribute and queue ValueChange or EnterKeyDown events, raising them only when
 * BindingManager marks the event type as critical. In password mode the real text is made
 * transparent and a template TextBlock shows one star per character. A context menu offers Cut,
 * Copy, Paste, Delete and Select All through clipboard functions on the host page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;
using System.Net.Browser;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    [TemplateTheme("TextBoxStyle")]
    public class BindableTextBox : TextBox, IBindableControl, ITabableControl, IMenuableControl
    {
        #region Dependency Properities

        /// <summary>
        /// Each change runs OnMaskChanged, which rebuilds or drops the mask controller.
        /// </summary>
        public static readonly DependencyProperty MaskProperty;        
        public static readonly DependencyProperty BorderStyleProperty;
        public static readonly DependencyProperty PasswordCharProperty;
        public static readonly DependencyProperty MultiLineProperty;        
        public static readonly DependencyProperty PromptCharProperty;
        /// <summary>
        /// Bound to the same "Value" path as Text; OnMaskChanged reads it to fill a newly built
        /// mask controller.
        /// </summary>
        public static readonly DependencyProperty ValueProperty;
        
        #endregion
        
        /// <summary>
        /// PasswordChar, PromptChar and Value get no change callback, so changing them acts on
        /// nothing at once; PasswordChar is only read when the template is applied.
        /// </summary>
        static BindableTextBox()
        {
            MaskProperty = DependencyProperty.Register("Mask", typeof(string), typeof(BindableTextBox), new PropertyMetadata(OnMaskPropertyChanged));            
            PasswordCharProperty = DependencyProperty.Register("PasswordChar", typeof(string), typeof(BindableTextBox), null);            
            MultiLineProperty = DependencyProperty.Register("MultiLine", typeof(bool), typeof(BindableTextBox), new PropertyMetadata(OnMultiLinePropertyChanged));
            PromptCharProperty = DependencyProperty.Register("PromptChar", typeof(Char), typeof(BindableTextBox), null);
            ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(BindableTextBox), null);
            BorderStyleProperty = DependencyProperty.Register("BorderStyle", typeof(string), typeof(BindableTextBox), new PropertyMetadata(OnBorderStylePropertyChanged));
        }


        /// <summary>
        /// The "MaskElement" TextBlock from the template that shows the stars in password mode;
        /// stays null when the template has no such element.
        /// </summary>
        private TextBlock mobjTextMask = null;
        /// <summary>
        /// Null when there is no mask and the previous controller carried no password char;
        /// OnMaskChanged replaces it on every Mask change.
        /// </summary>
        private BindableMaskController mobjMaskController;
        private bool mblnIsMouseOver = false; //save if the mouse was over a context menu item
        private Rectangle mobjBorderStyleRectangle = null;        
        
     
        /// <summary>
        /// Guards OnLoadedNormalized so that the focus and key handlers are attached only once,
        /// even if Loaded fires again.
        /// </summary>
        private bool mblnInitialized = false; //Indicated that LoadedNormalized had been called before
        /// <summary>
        /// Focus and key handlers are attached on the first Loaded rather than here.
        /// </summary>
        public BindableTextBox()
        {            
            ThemeManager.ApplyTheme(this);
            Loaded += OnLoadedNormalized;
        }

        /// <summary>
        /// Wait for BindableTextBox to be fully initialized and then continue.
        /// This method is being called everytime that the BindableTextBox is loaded.
        /// Normally this method only called once.
        /// </summary>
        private void OnLoadedNormalized(object sender, RoutedEventArgs e)
        {
            // Without this check, each later Loaded would add another set of handlers, and every
            // focus change or key press would then queue its events more than once.
            if (!mblnInitialized)
            {
                mblnInitialized = true;
                LostFocus += new RoutedEventHandler(OnLostFocus);
                GotFocus += new RoutedEventHandler(OnGotFocus);
                KeyDown += new KeyEventHandler(OnKeyDown);
                KeyUp += new KeyEventHandler(OnKeyUp);                
            }
        }

        #region IBindableControl Members

        void IBindableControl.Bind()
        {
            ApplyBindings();
        }
        #endregion


        
        /// <summary>
        /// The delegate is set first; each later path except "Value" starts with "Delegate" and
        /// names a property of TextBoxBindingDelegate below.
        /// </summary>
        protected virtual void ApplyBindings()
        {
            BindingManager.SetDelegate(this, typeof(TextBoxBindingDelegate));
            // Text and Value both follow the bound "Value", so Value still holds the bound text
            // while the mask controller rewrites Text.
            SetBinding(TextProperty, new Binding("Value"));
            SetBinding(ValueProperty, new Binding("Value"));

            SetBinding(PromptCharProperty, new Binding("Delegate.PromptChar"));
            SetBinding(MaxLengthProperty, new Binding("Delegate.MaxLength"));            
            SetBinding(IsReadOnlyProperty, new Binding("Delegate.ReadOnly"));
            
            //Mask
            SetBinding(MaskProperty, new Binding("Delegate.Mask"));           
            SetBinding(PasswordCharProperty, new Binding("Delegate.PasswordChar"));
            SetBinding(MultiLineProperty, new Binding("Delegate.MultiLine"));
            SetBinding(TextWrappingProperty, new Binding("Delegate.TextWrapping"));
            SetBinding(TextAlignmentProperty, new Binding("Delegate.TextAlignment"));

            //BorderStyle
            SetBinding(BorderStyleProperty, new Binding("Delegate.BorderStyle"));
        }

        /// <summary>
        /// Subscribed only in password mode; keeps the star overlay the same length as the hidden
        /// text.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {           
            if (mobjTextMask != null)
            {                
                mobjTextMask.Text = PasswordMaskText;
            }
        }

        /// <summary>
        /// Builds one "*" for each character of Text, whatever PasswordChar holds; "abc" gives
        /// "***" and an empty text gives an empty string.
        /// </summary>
        private string PasswordMaskText
        {
            get
            {
                StringBuilder SB= new StringBuilder();
                foreach (Char c in Text)
                {
                    SB.Append("*");
                }
                return SB.ToString();
            }
        }
        
        /// <summary>
        /// Create Template and bind the Style
        /// </summary>        
        public override void OnApplyTemplate()
        {            
            base.OnApplyTemplate();                     
            mobjTextMask = GetTemplateChild("MaskElement") as TextBlock;
            // Password mode: the real text stays in the box but is drawn transparent, and the
            // overlay TextBlock shows the stars in its place.
            if (HasPasswordChar)
            {                
                Foreground = new SolidColorBrush(Colors.Transparent);//hide the real TextBox text
                SelectionForeground = new SolidColorBrush(Colors.Transparent);//hide the real TextBox text
                if (mobjTextMask != null)
                {
                    mobjTextMask.Visibility = Visibility.Visible;//added because the expression in XAML file (Visibility=  ({Binding IsFocused, ElementName=TextBoxElement} = TRUE) doesn't work for mozilla
                    // The overlay and the box both get the same monospaced font and size, so each
                    // star sits over one hidden character.
                    mobjTextMask.FontFamily = new FontFamily("Courier New");
                    mobjTextMask.FontSize = 10;
                    FontFamily = new FontFamily("Courier New");
                    FontSize = 10;

                    mobjTextMask.Text = PasswordMaskText;
                    
                }
                // TextChanged is hooked here, so the overlay refresh runs only for boxes that had
                // a password char when the template was applied.
                TextChanged += new TextChangedEventHandler(OnTextChanged);
            }
            
            if (MultiLine)
            {
                // Clears a lone-space text that may already be in place before the control is
                // shown.
                NormalizeMultiLineTextPropertyValue();
            }
            // SetBorderStyle needs this rectangle; BorderStyle changes that arrive before the
            // template exists find it null and do nothing, so the style is applied again here.
            mobjBorderStyleRectangle = GetTemplateChild("RectangleElement") as Rectangle;
            SetBorderStyle();
            // Applies the scroll bar mode for the current MultiLine value, which may have been set
            // before the template existed.
            UpdateScrollViewer();
            BindingManager.ApplyFont(this);
            BindingManager.ApplyCursor(this);
            BindingManager.ApplyBackground(this);            
        }

        /// <summary>
        /// Only a text of exactly one space becomes empty; "  " or " a" is left as it is.
        /// </summary>
        private void NormalizeMultiLineTextPropertyValue()
        {
            if (Text == " ")
            {
                Text = string.Empty;
            }
        }

        /// <summary>
        /// Let the mask know a key was pressed
        /// </summary>
        protected void OnKeyDown(object sender, KeyEventArgs e)
        {
            // The Enter handling runs first, so its ValueChange event uses the text as it was
            // before the mask controller reacts to the key.
            RaiseKeyDownEvent(e, true);
            if (mobjMaskController != null)
                mobjMaskController.OnKeyDown(sender, e);
        }



        /// <summary>
        /// Back and Delete reach the mask controller's key-down handler again when the key is
        /// released; other keys reach it only on key down.
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if ((mobjMaskController != null && e.Key == Key.Back) || (mobjMaskController != null && e.Key == Key.Delete))
            {
                mobjMaskController.OnKeyDown(sender, e);
            }
        }

        /// <summary>
        /// Let the mask know the control got focused
        /// </summary>
        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
          
            // Notify the popup manager of the click
            PopupManager.SendClick(this);
            
            // Let the MaskController know it got its focus
            if (mobjMaskController != null)
                mobjMaskController.OnGotFocus(sender, e);
        }

        /// <summary>
        /// Survive ValueChange and let the MaskController know the control lost focus
        /// </summary>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {            
            // Normalizing before the value check means a lone-space text is reported as an empty
            // string.
            if (MultiLine)
            {
                NormalizeMultiLineTextPropertyValue();
            }
            // Passes true, so a changed value is raised at once when ValueChange is a critical
            // event for this control.
            RaiseValueChangeEvent(true);
                       

            // letting the MaskController it lost its focus
            if (mobjMaskController != null)
                mobjMaskController.OnLostFocus(sender, e);
        }

        /// <summary>
        /// Acts only on Enter, matched by the key's name: it stores Text in the "VLB" attribute,
        /// queues a ValueChange without raising it, then queues EnterKeyDown. One RaiseEvents sends
        /// both together, but only when blnRaise is set and KeyDown is critical; otherwise they
        /// stay queued for a later RaiseEvents, such as the one on losing focus.
        /// </summary>
        private void RaiseKeyDownEvent(KeyEventArgs e, bool blnRaise)
        {
            if (!BindingManager.IsSuspended && BindingManager.IsBinded(this))
            {                
                if (e.Key.ToString() == "Enter")
                {
                    BindingManager.SetAttribute(this, "VLB", Text);
                    RaiseValueChangeEvent(false);                    
                    State.Event objEvent = BindingManager.CreateEvent(this, "EnterKeyDown", true);
                    //Raise the events only if to the text box have a critical listeners connected to it
                    if (blnRaise && BindingManager.IsCriticalEvent(this, State.EventTypes.KeyDown))
                    {
                        BindingManager.RaiseEvents();                        
                    }
                }
            }
        }
        /// <summary>
        /// Change implementation of the scrollViewer accordingly to MultiLine property value
        /// </summary>        
        private void UpdateScrollViewer()
        {
            // Multi-line boxes scroll in both directions as needed; single-line boxes hide both
            // scroll bars.
            if (MultiLine)
            {
                HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
            }
            else
            {
                HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
                VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
            }
        }
        /// <summary>
        /// Set Border style
        /// </summary>        
        private void SetBorderStyle()
        {
            //obtain the outher border
            if (mobjBorderStyleRectangle != null)
            {
                // "none" (lower case) removes the border; "Fixed3D" keeps the template's stroke
                // colour at thickness 1; any other value, null included, draws a black line of
                // thickness 1.
                switch (BorderStyle)
                {
                    case "none":
                        mobjBorderStyleRectangle.StrokeThickness = 0;
                        break;
                    
                    case "Fixed3D":
                        mobjBorderStyleRectangle.StrokeThickness = 1;
                        break;

                    default:
                        mobjBorderStyleRectangle.StrokeThickness = 1;
                        mobjBorderStyleRectangle.Stroke = new SolidColorBrush(Colors.Black);
                        break;
                }
            }
            
        }

        /// <summary>
        /// Raise the ValueChange event if the value was changed and we can rise events on component
        /// </summary>
        /// <param name="blnRaise">Indicated whether to raise the events or not. If OnBlur, we raise. if OnKeyDown we wait for OnBlur if possible.</param>
        private void RaiseValueChangeEvent(bool blnRaise)
        {
            // Takes the text from the mask controller's ValueText when a mask is active, since
            // Text then holds the masked form. Carriage returns become line feeds before comparing
            // with the stored "TX" attribute; "a\r\nb" is sent as "a\n\nb". Storing the new text
            // in "TX" means an unchanged text on the next call queues nothing.
            string strMaskText = string.Empty;
                                   
            if (!BindingManager.IsSuspended && BindingManager.IsBinded(this))
            {
                // geting the MaskController to create the Text property 
                if (mobjMaskController == null)
                    strMaskText = this.Text;
                else
                    strMaskText = mobjMaskController.ValueText;

                // check if text has been changed
                if (strMaskText.Replace("\r", "\n") != BindingManager.GetAttribute(this, "TX"))
                {
                    // The event is queued even when it is not raised here, so a later RaiseEvents
                    // still sends it.
                    State.Event objEvent = BindingManager.CreateEvent(this, "ValueChange", true);
                    strMaskText = strMaskText.Replace("\r", "\n");
                    BindingManager.SetAttribute(this, "TX", strMaskText);
                    objEvent.SetProperty("TX", strMaskText);
                    if (blnRaise && BindingManager.IsCriticalEvent(this, State.EventTypes.ValueChanged))
                    {
                        BindingManager.RaiseEvents();
                    }
                }
            }            
        }
        #region Dependency Properties

        #region Mask

        /// <summary>
        /// Routes the dependency property change to the instance; other object types are ignored.
        /// </summary>
        private static void OnMaskPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BindableTextBox objBindableTextBox = d as BindableTextBox;
            if (objBindableTextBox != null)
            {
                objBindableTextBox.OnMaskChanged((string)e.OldValue, (string)e.NewValue);
            }                        
        }

        /// <summary>
        /// A non-empty mask always gets a new controller, built with the previous controller's
        /// password char when it had a nonzero one, otherwise with PromptChar. An empty or null
        /// mask keeps a FreeMask controller only when the previous one had a nonzero password char;
        /// otherwise the controller is dropped and the box acts as plain text.
        /// </summary>
        protected virtual void OnMaskChanged(string oldMaskValue, string newMaskValue)
        {
            // check if a mask has been applied
            if (!string.IsNullOrEmpty(newMaskValue))
            {
                // initialize the new controller
                if (mobjMaskController != null && mobjMaskController.PasswordChar != (char)0)
                    mobjMaskController = new BindableMaskController(this, newMaskValue, HidePromptOnLeave, IsFocused, mobjMaskController.PasswordChar);
                else
                    mobjMaskController = new BindableMaskController(this, newMaskValue, HidePromptOnLeave, IsFocused, PromptChar);
                // Initialize runs before SetValue below, so the new controller is set up before it
                // receives the bound value.
                mobjMaskController.Initialize();
            }
            else
            {
                // remove the controller and set the control back to normal
                if (mobjMaskController != null && mobjMaskController.PasswordChar != (char)0)
                    mobjMaskController = new BindableMaskController(this, BindableMaskController.FreeMask, HidePromptOnLeave, IsFocused, mobjMaskController.PasswordChar, PromptChar);                
                else                
                    mobjMaskController = null;                
                                
            }

            // fill the Text value in the control 
            if (mobjMaskController != null)
            {                
                // Fills the new controller from Value rather than Text, since Text may still show
                // the old mask's formatting.
                mobjMaskController.SetValue(Value);
            }
        }


        /// <summary>
        /// Routes the change to the instance, like the other static callbacks.
        /// </summary>
        private static void OnBorderStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
            BindableTextBox objBindableTextBox = d as BindableTextBox;
            if (objBindableTextBox != null)
            {
                objBindableTextBox.OnBorderStylePropertyChanged((string)e.OldValue, (string)e.NewValue);
            }           
        }

        /// <summary>
        /// Redraws only when the style string really changed; with no template yet, SetBorderStyle
        /// does nothing.
        /// </summary>
        protected virtual void OnBorderStylePropertyChanged(string OldValue, string NewValue)
        {
            if (OldValue != NewValue)
            {
                SetBorderStyle();               
            }            
        }

        #endregion

        #region MultiLine

        private static void OnMultiLinePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BindableTextBox objBindableTextBox = d as BindableTextBox;
            if (objBindableTextBox != null)
            {
                objBindableTextBox.OnMultiLinePropertyChanged((bool)e.OldValue, (bool)e.NewValue);
            }            
        }

        /// <summary>
        /// Return keys are accepted exactly when MultiLine is true, and the scroll bar mode
        /// follows.
        /// </summary>
        protected virtual void OnMultiLinePropertyChanged(bool OldValue, bool NewValue)
        {
            AcceptsReturn = NewValue;
            UpdateScrollViewer();   
        }               

        #endregion      

        #endregion
        
        /// <summary>
        /// Turns the control's raw attributes into typed properties with defaults for the bindings
        /// in ApplyBindings, and raises a property change whenever one of those attributes changes,
        /// so that the bindings refresh.
        /// </summary>
        public class TextBoxBindingDelegate : BindingDelegate
        {
            public bool MultiLine
            {
                get
                {
                    // Only the value "1" means multi-line; anything else, the default "0"
                    // included, gives false.
                    return (GetValue("MLT", "0") == "1") ? true : false;
                }
            }
            public TextWrapping TextWrapping
            {
                get
                {                    
                    // Word wrap is on unless the attribute is set to false.
                    return ((bool)GetValue("WW", true)) ? TextWrapping.Wrap : TextWrapping.NoWrap;                                        
                }
            }

            public int MaxLength
            {
                get
                {                        
                    // The attribute is read as a double with a default of 0 and cast to int.
                    return (int)GetValue("MH", (double)0);
                }
            }

            public string Mask
            {
                get
                {
                    return GetValue("Mask", "");
                }
            }

            public string PasswordChar
            {
                get
                {
                    return GetValue("PW", "");
                }
            }

            public char PromptChar
            {
                get
                {
                    // Defaults to a single space, so the prompt char is a space when the attribute
                    // is absent.
                    string strPromptChar = GetValue("PC", " ");
                    return Convert.ToChar(strPromptChar.Substring(0));
                }
            }

            public bool ReadOnly
            {
                get
                {                    
                    return GetValue("RO", false);
                }
            }

            public string BorderStyle
            {
                get
                {
                    // Defaults to "Fixed3D", which keeps the template's border colour.
                    return GetValue("BR", "Fixed3D");
                }
            }

            public TextAlignment TextAlignment
            {
                get
                {
                    // Only "Left", "Center" and "Right" are matched; any other value, such as
                    // "Justify", falls back to Left.
                    string strValue = GetValue("TA", TextAlignment.Left.ToString());
                    switch (strValue)
                    {
                        case "Left":
                            return TextAlignment.Left;
                        case "Center":
                            return TextAlignment.Center;
                        case "Right":
                            return TextAlignment.Right;                        
                    }
                    return TextAlignment.Left;                    
                }
            }

            /// <summary>
            /// Each attribute key listed below raises the change for the property that reads it;
            /// other keys get only the base handling.
            /// </summary>
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);
                                             
                if (strAttribute == "C")
                {
                    OnPropertyChanged("IsChecked");
                    
                }
                else if (strAttribute == "MH")
                {
                    OnPropertyChanged("MaxLength");
                }
                else if (strAttribute == "RO")
                {
                    OnPropertyChanged("ReadOnly");
                } 
                else if (strAttribute == "Mask")
                {
                    OnPropertyChanged("Mask");
                }
                else if (strAttribute == "PW")
                {
                    OnPropertyChanged("PasswordChar");
                }
                else if (strAttribute == "MLT")
                {
                    OnPropertyChanged("MultiLine");
                }
                else if (strAttribute == "WW")
                {
                    OnPropertyChanged("TextWrapping");
                }
                else if (strAttribute == "TA")
                {
                    OnPropertyChanged("TextAlignment");
                }
                else if (strAttribute == "BR")
                {
                    OnPropertyChanged("BorderStyle");
                }

            }
        }


        #region ITabableControl Members

        /// <summary>
        /// Always reports the box as able to take tab focus, read-only or not.
        /// </summary>
        bool ITabableControl.Enabled()
        {
            return true;
        }

        void ITabableControl.Focus()
        {
            Focus();
        }

        #endregion
 

        #region IMenuable Members

        /// <summary>
        /// Builds a new menu on each call from the current selection.
        /// </summary>
        BindableContextMenu IMenuableControl.DefaultContextMenu()
        {            
            return StaticMenu;            
        }

        /// <summary>
        /// blnDisabled only decides whether the hover highlight is hooked up; the item is still
        /// added, and its click behaviour depends on whether the caller attached a handler.
        /// </summary>
        private void CreateMenuItem(BindableContextMenu objContextMenu, BindableContextMenuItem objContextMenuItem, string strTitle, bool blnDisabled)
        {
            objContextMenuItem.Content = strTitle;
            if (!blnDisabled)
            {
                objContextMenuItem.MouseEnter += OnContextMenuItemMouseEnter;
            }
            objContextMenu.Items.Add(objContextMenuItem);
        }

        /// <summary>
        /// defining the "StaticMenu" property
        /// The property defines the objects that will be listed in the contextMenu
        /// </summary>
        public BindableContextMenu StaticMenu
        {
            // Cut, Copy and Delete get click handlers only when text is selected; Paste and Select
            // All always do, and a separator comes before Select All.
            get
            {
                bool blnIsSelectedText = false;
                BindableContextMenu objContextMenu = new BindableContextMenu(true);

                if (!string.IsNullOrEmpty(SelectedText))
                {
                    blnIsSelectedText = true;
                }

                BindableContextMenuItem objContextMenuItem = new BindableContextMenuItem();

                if (blnIsSelectedText)
                {
                    objContextMenuItem.MouseLeftButtonDown += OnCutMenuItem;
                }
                CreateMenuItem(objContextMenu, objContextMenuItem, "Cut", !blnIsSelectedText);

                objContextMenuItem = new BindableContextMenuItem();                
                if (blnIsSelectedText)
                {
                    objContextMenuItem.MouseLeftButtonDown += OnCopyMenuItem;                    
                }
                CreateMenuItem(objContextMenu, objContextMenuItem, "Copy", !blnIsSelectedText);

                objContextMenuItem = new BindableContextMenuItem();
                objContextMenuItem.MouseLeftButtonDown += OnPasteMenuItem;
                CreateMenuItem(objContextMenu, objContextMenuItem, "Paste", false);

                objContextMenuItem = new BindableContextMenuItem();                
                if (blnIsSelectedText)
                {
                    objContextMenuItem.MouseLeftButtonDown += OnDeleteMenuItem;                    
                }

                CreateMenuItem(objContextMenu, objContextMenuItem, "Delete", !blnIsSelectedText);

                objContextMenuItem = new BindableContextMenuItem();
                // Added directly rather than through CreateMenuItem, so the separator has no title
                // and no hover handler.
                objContextMenuItem.IsSeperator = true;
                objContextMenu.Items.Add(objContextMenuItem);

                objContextMenuItem = new BindableContextMenuItem();
                objContextMenuItem.MouseLeftButtonDown += OnSelectAllMenuItem;
                CreateMenuItem(objContextMenu, objContextMenuItem, "Select All", false);


                return objContextMenu;
            }
        }


        private void OnSelectAllMenuItem(object sender, MouseButtonEventArgs e)
        {
            // Selects from index 0 over the whole text length.
            Select(0, Text.Length);
        }

        private void OnDeleteMenuItem(object sender, MouseButtonEventArgs e)
        {
            // Removes the selected range; the handler is attached only when text was selected.
            Text = Text.Remove(this.SelectionStart,this.SelectionLength);                   
        }
        
        private void OnPasteMenuItem(object sender, MouseButtonEventArgs e)
        {
            // With a selection the clipboard text replaces it; otherwise it is inserted at the
            // caret. The text comes from the host page's "COPYFROMCLIPBOARD" script function.
            string strSelectedText = SelectedText;

            if (!string.IsNullOrEmpty(strSelectedText))
            {
                SelectedText = (string)HtmlPage.Window.Invoke("COPYFROMCLIPBOARD", "text");                
            }
            else
            {
                int intCursorPosition = this.SelectionStart;
                Text = Text.Insert(intCursorPosition, (string)HtmlPage.Window.Invoke("COPYFROMCLIPBOARD", "text"));
            }            
        }
        
        private void OnCopyMenuItem(object sender, MouseButtonEventArgs e)
        {
            string strSelectedText = SelectedText;            
            // Sends the selected text to the host page's "COPYTOCLIPBOARD" script function.
            HtmlPage.Window.Invoke("COPYTOCLIPBOARD", "text", strSelectedText);
        }

        private void OnCutMenuItem(object sender, MouseButtonEventArgs e)
        {
           // The selection is captured before Text is replaced, because assigning Text loses the
           // selection that the clipboard needs.
           string strSelectedText = SelectedText;

            Text = Text.Remove(this.SelectionStart, this.SelectionLength);

            HtmlPage.Window.Invoke("COPYTOCLIPBOARD", "text", strSelectedText);           
        }
        /// <summary>
        /// This method is being used to change the Visual State. 
        /// The mouse actually gets into the popup, that's the reason why we use mblnIsMouseOver
        /// to tell us that we got focus before.
        /// </summary>
        /// <param name="blnUserTransitions">if set to <c>true</c> transitions should be used.</param>
        private void ChangeVisualStates(Control sender, bool blnUserTransitions)
        {
            // mblnIsMouseOver is a one-shot flag: it is cleared after use, so the next call
            // without a new mouse enter returns to "Normal".
            if (mblnIsMouseOver)
            {
                VisualStates.GoToState(sender, blnUserTransitions, new string[] { "MouseOver" });
                mblnIsMouseOver = false;
                
            }
            else
            {
                VisualStates.GoToState(sender, blnUserTransitions, new string[] { "Normal" });
            }
        }
        /// <summary>
        /// Called when [context menu item mouse enter].
        /// </summary>
        private void OnContextMenuItemMouseEnter(object sender, MouseEventArgs e)
        {
            // The flag is set before the state change so that ChangeVisualStates picks
            // "MouseOver".
            mblnIsMouseOver = true;
            ChangeVisualStates((Control)sender, true);
        }

        #endregion
        
        /// <summary>
        /// Any non-empty string counts as a password char, whatever its length.
        /// </summary>
        private bool HasPasswordChar
        {
            get
            {
                string strPasswordChar = GetValue(PasswordCharProperty) as string;
                if (string.IsNullOrEmpty(strPasswordChar))
                    return false;
                return true;
            }
        }
        
        private string BorderStyle
        {
            get
            {
                return (string)GetValue(BorderStyleProperty);
            }
        }
        private bool MultiLine
        {
            get
            {
                return (bool)GetValue(MultiLineProperty);
            }
        }
        /// <summary>
        /// True only when this box itself is the element holding focus.
        /// </summary>
        private bool IsFocused
        {
            get
            {
                return (FocusManager.GetFocusedElement() == this);
            }
        }
        /// <summary>
        /// Always true, so each mask controller is built to hide its prompt when focus leaves.
        /// </summary>
        protected bool HidePromptOnLeave
        {
            get
            {                
                return true;
            }
        }
        protected string Mask
        {
            get
            {
                return (string)GetValue(BindableTextBox.MaskProperty);
            }
        }
        protected char PromptChar
        {
            get
            {
                return (char)GetValue(BindableTextBox.PromptCharProperty);
            }
        }
        /// <summary>
        /// The bound value as it came from the binding, before any mask formatting.
        /// </summary>
        protected string Value
        {
            get
            {
                return (string)GetValue(BindableTextBox.ValueProperty);
            }
        }
       
       
    }
}
