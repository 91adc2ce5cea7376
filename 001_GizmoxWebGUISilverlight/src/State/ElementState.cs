using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.Controls;
using System.Text;
using Gizmox.WebGUI.Silverlight.Communication.Convertors;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Gizmox.WebGUI.Silverlight.State.Data;

namespace Gizmox.WebGUI.Silverlight.State
{
	/// <summary>
	/// Defines a cotnext element.
	/// </summary>
	public class ElementState : IDisposable, IBindable, INotifyPropertyChanged
	{
		/// <summary>
		/// State holders indicating the object disposal.
		/// </summary>
		protected const ushort mcntDisposed = 1;

		/// <summary>
		/// State holders indicating the ChildRemove operation.
		/// </summary>
		protected const ushort mcntRemoved = 2;

		/// <summary>
		/// State holders indicating the ChildAdd operation.
		/// </summary>
		protected const ushort mcntAdded = 4;

		/// <summary>
		/// State holders indicating the AttributesChange operation.
		/// </summary>
		protected const ushort mcntAttributesChanged = 16;

		/// <summary>
		/// State holders indicating the RevisionChange operation.
		/// </summary>
		protected const ushort mcntRevisionChanged = 32;

		/// <summary>
		/// Flag indicating that the controls layout update flag is set.
		/// </summary>
		protected const ushort mcntLayoutUpdated = 64;

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Holds the list of attributes that were changed.
		/// </summary>
		private List<string> mobjChangedAttributes;

		/// <summary>
		/// An empty collection of element states.
		/// </summary>
		static ElementState[] marrEmptyElementCollection = new ElementState[] { };

		/// <summary>
		/// Holds the XmlElement attributes value.
		/// </summary>
		private Dictionary<string, string> mobjAttributes;

		/// <summary>
		/// Holds the state of this element, including IsRemoved and MarkedForUpdate.
		/// </summary>
		private UInt16 mintFlags = 0;

		/// <summary>
		/// Holds the value of the Tag property.
		/// </summary>
		private object mobjTag = null;

		/// <summary>
		/// The parent for this event.
		/// </summary>
		private ElementState mobjParent = null;

		/// <summary>
		/// The session object.
		/// </summary>
		private Session mobjSession = null;

		/// <summary>
		/// Holds the XmlElement collection .
		/// </summary>
		private ElementStateCollection mobjElements;

		/// <summary>
		/// Holds the XmlElement tag.
		/// </summary>
		private string mstrElementTag = null;

		/// <summary>
		/// Holds the this element dom revision.
		/// </summary>
		protected int mintRevision = 0;

		/// <summary>
		/// Holds the this element response id.
		/// </summary>
		private int mintResponseId = 0;

		/// <summary>
		/// Holds the binding delegate.
		/// </summary>
		private BindingDelegate mobjDelegate = null;

		/// <summary>
		/// Holds the order tracker value.
		/// </summary>
		private int mintOrderTracker = -1;

		/// <summary>
		/// Holds a value indicating whether attributes change event should be raised.
		/// </summary>
		private bool mblnIsSuspended = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementState"/> class.
		/// </summary>
		/// <param name="objSession">The session object.</param>
		/// <param name="objParent">The parent element.</param>
		/// <param name="intOrderTracker">The order tracker value.</param>
		internal ElementState(Session objSession, ElementState objParent, int intOrderTracker)
		{
			// Each element remembers the session response id it was created under, so later
			// changes can be compared against the session's current response id.
			this.mobjSession = objSession;
			this.mobjParent = objParent;
			this.mintResponseId = objSession.ResponseId;
			this.mintOrderTracker = intOrderTracker;
			this.mobjChangedAttributes = new List<string>();
		}

		/// <summary>
		/// Gets the Background color.
		/// </summary>
		public Brush Background
		{
			get
			{
				// A background image wins over a background colour; the colour is read only when
				// no image attribute is set.
				string strBackgroundImage = this.GetAttribute("BI");
				if (string.IsNullOrEmpty(strBackgroundImage))
				{
					string strBackground = this.GetAttribute("BG");
					if (string.IsNullOrEmpty(strBackground))
					{
						return null;
					}
					else
					{
						try
						{
							// A colour string the converter cannot parse yields no brush instead
							// of an exception, so a bad server value leaves the visual without a
							// background.
							return new SolidColorBrush(ColorConvertor.FromHtml(strBackground));
						}
						catch (Exception)
						{
							return null;
						}
					}
				}
				else
				{
					ImageBrush objImageBrush = new ImageBrush();
					objImageBrush.ImageSource = (ImageSource) this.GetAttributeAsImage("BI");
					// The layout code is read as a double with a default of 1 and then cast to
					// int, so a missing or unparsable value uses the same branch as layout code 1.
					switch ((int) this.GetAttribute("BIL", 1))
					{
						case (int)ImageLayout.None:
							objImageBrush.Stretch = Stretch.None;
							objImageBrush.AlignmentX = AlignmentX.Left;
							objImageBrush.AlignmentY = AlignmentY.Top;
							break;
						case (int)ImageLayout.Stretch:
							objImageBrush.Stretch = Stretch.Fill;
							break;
						case (int)ImageLayout.Center:
							objImageBrush.Stretch = Stretch.None;
							objImageBrush.AlignmentX = AlignmentX.Center;
							objImageBrush.AlignmentY = AlignmentY.Center;
							break;
						// Zoom and Stretch both fill the brush area here; the aspect ratio is not
						// kept for Zoom.
						case (int)ImageLayout.Zoom:
							objImageBrush.Stretch = Stretch.Fill;
							break;
						case (int)ImageLayout.Tile:
							objImageBrush.Stretch = Stretch.UniformToFill;
							// Any layout code not listed leaves the brush with its default stretch
							// and alignment.
							break;
					}
					

					return objImageBrush;
				}
            }
		}

		public Brush Foreground
		{
            get
			{
				// A foreground colour string that cannot be parsed returns null, the same as an
				// empty one.
				string strForegroundColor = this.GetAttribute("FR");
				if (string.IsNullOrEmpty(strForegroundColor))	
				{
					return null;
				}
				else
				{
					try
					{
						return new SolidColorBrush(ColorConvertor.FromHtml(strForegroundColor));
					}
					catch (Exception)
					{
						return null;
					}
				}
			}
		}

		public FontWeight? FontWeight
		{
			get
			{
				return FontConvertor.ConvertToFontWeight(GetAttribute("FN"));
			}
		}

		public double? FontSize
		{
			get
			{
				return FontConvertor.ConvertToFontSize(GetAttribute("FN"));
			}
		}

		public FontStyle? FontStyle
		{
			get
			{
				return FontConvertor.ConvertToFontStyle(GetAttribute("FN"));
			}
		}

		public FontFamily FontFamily
		{
			get
			{
				return FontConvertor.ConvertToFontFamily(this.GetAttribute("FN"));
			}
		}

		public Thickness? NullableBorderThickness
		{
			get
			{
				return BorderConverter.ConvertToBorderThickness(GetAttribute("BR"));
			}
		}

		public Thickness BorderThickness
		{
			get
			{
				// With no parsable border value the thickness falls back to zero on all sides, so
				// bindings never get a null thickness.
				return this.NullableBorderThickness ?? new Thickness(0);
			}
		}

		public Brush BorderBrush
		{
			get
			{
				return BorderConverter.ConvertToBorderBrush(GetAttribute("BR"));
			}
		}

		/// <summary>
		/// Gets the child elements collection.
		/// </summary>
		/// <value>The Elements collection.</value>
		public ICollection<ElementState> Elements
		{
			get
			{
				return this.ElementsInternal;
			}
		}

		/// <summary>
		/// Gets the <see cref="ElementState"/> elements collection.
		/// </summary>
		private ElementStateCollection ElementsInternal
		{
			get
			{
				// The collection is created on first access and its change event is hooked up
				// once, so reading Elements on a leaf node allocates an empty collection.
				if (this.mobjElements == null)
				{
					this.mobjElements = new ElementStateCollection(this);
					this.mobjElements.CollectionChanged += OnElementsCollectionChanged;
				}

				return this.mobjElements;
			}
		}

		/// <summary>
		/// Called when [elements collection changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void OnElementsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Adding or removing a child is recorded as a change to the pseudo-attribute
			// "Elements" and goes through the same commit path as real attributes.
			this.OnAttributeChanged("Elements", UpdateMode.Update);
		}

		/// <summary>
		/// Gets a value indicating whether this instance has any associated attribute.
		/// </summary>
		/// <value><c>true</c> if this instance has any associated attributes; otherwise, <c>false</c>.</value>
		public bool HasAttributes
		{
			get
			{
				// This is true once any attribute has been stored, even if its value was later set
				// to null.
				return (this.mobjAttributes != null);
			}
		}

		/// <summary>
		/// Gets or sets the Tag value, which is unused in Silverlight applications. You can set this value 
		/// in your Gizmox application (.NET).
		/// </summary>
		/// <value>The value of the Tag property.</value>
		public object Tag
		{
			get
			{
				return this.mobjTag;
			}
			set
			{
				this.mobjTag = value;
			}
		}

		/// <summary>
		/// Indicates that this element is added.
		/// </summary>
		/// <value><c>true</c> if element is added; otherwise, <c>false</c>.</value>
		internal bool IsAdded
		{
			get
			{
				return GetFlag(mcntAdded);
			}
		}

		/// <summary>
		/// Indicates that the child should be removed.
		/// </summary>
		/// <value><c>true</c> if child is removed; otherwise, <c>false</c>.</value>
		internal bool IsRemoved
		{
			get
			{
				return GetFlag(mcntRemoved);
			}
		}

		/// <summary>
		/// Indicates that attributes are changed.
		/// </summary>
		/// <value><c>true</c> if attributes have changed; otherwise, <c>false</c>.</value>
		internal bool IsAttributesChanged
		{
			get
			{
				return GetFlag(mcntAttributesChanged);
			}
		}

		/// <summary>
		/// Indicates that the element's revision has changed.
		/// </summary>
		/// <value><c>true</c> if the revision has changed; otherwise, <c>false</c>.</value>
		internal bool IsRevisionChanged
		{
			get
			{
				return GetFlag(mcntRevisionChanged);
			}
		}

		/// <summary>
		/// Gets the element name.
		/// </summary>
		public string Name
		{
			get
			{
				return this.mstrElementTag;
			}
		}

		/// <summary>
		/// Gets the the parent element.
		/// </summary>
		/// <value>The parent element instance.</value>
		public ElementState Parent
		{
			get
			{
				return this.mobjParent;
			}
		}

		/// <summary>
		/// Gets the element id.
		/// </summary>
		public virtual string Id
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Gets the current parent component.
		/// </summary>
		public ComponentState ParentComponent
		{
			get
			{
				if (this.Parent != null)
				{
					ComponentState objComponent = this.Parent as ComponentState;
					if (objComponent != null)
					{
						return objComponent;
					}
					else
					{
						// Non-component elements are skipped, so the nearest ComponentState
						// ancestor is returned, or null at the root.
						return this.Parent.ParentComponent;
					}
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Gets the element response id.
		/// </summary>
		internal int ResponseId
		{
			get
			{
				return this.mintResponseId;
			}
		}

		/// <summary>
		/// Gets the order tracker.
		/// </summary>
		/// <value>The order tracker value.</value>
		internal int OrderTracker
		{
			get
			{
				return this.mintOrderTracker;
			}
		}

		/// <summary>
		/// Return the session instance.
		/// </summary>
		/// <value>The session object.</value>
		public Session Session
		{
			get
			{
				return this.mobjSession;
			}
		}

		/// <summary>
		/// Gets the type attribute.
		/// </summary>
		/// <value>The type.</value>
		public string Type
		{
			get
			{
				return GetAttribute("TP");
			}
		}

		/// <summary>
		/// Gets the tool tip attribute.
		/// </summary>
		/// <value>The tool tip.</value>
		public string ToolTip
		{
			get
			{
				return GetAttribute("TT");
			}
		}

		/// <summary>
		/// Gets text attribute.
		/// </summary>
		/// <value>The text.</value>
		public string Text
		{
			get
			{
				return GetAttribute("TX");
			}
		}

		/// <summary>
        /// Gets the revision.
        /// </summary>
        /// <value>The revision.</value>
        public int Revision
        {
            get
            {
                return this.mintRevision;
            }
        }

		/// <summary>
		/// Gets the value attribute.
		/// </summary>
		/// <value>The value.</value>
		public string Value
		{
			get
			{
				return GetAttribute("VLB");
			}
		}

		/// <summary>
		/// Gets the style attribute.
		/// </summary>
		/// <value>The style.</value>
		public string Style
		{
			get
			{
				return GetAttribute("S");
			}
		}

		/// <summary>
		/// Gets the image attribute.
		/// </summary>
		/// <value>The image.</value>
		public BitmapImage Image
		{
			get
			{
				return GetAttributeAsImage("IM");
			}
		}

		/// <summary>
		/// Gets the element attribute value as an image.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <returns>The image, or null in case the attribute is empty.</returns>
		public BitmapImage GetAttributeAsImage(String strName)
		{
			if (!string.IsNullOrEmpty(GetAttribute(strName)))
			{
				// The attribute value is resolved through the session into a resource URI; the
				// attribute is looked up twice.
				return new BitmapImage(this.Session.GetResourceUri(this.GetAttribute(strName)));
			}

			return null;
		}

		/// <summary>
		/// Gets icon attribute.
		/// </summary>
		/// <value>The icon.</value>
		public BitmapImage Icon
		{
			get
			{
				return GetAttributeAsImage("I");
			}
		}

		/// <summary>
		/// Gets the menu attribute.
		/// </summary>
		/// <value>The menu.</value>
		public string Menu
		{
			get
			{
				return GetAttribute("M");
			}
		}

		/// <summary>
		/// Gets the element attribute value.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <param name="intDefault">The default value in case attribute doesn't exist.</param>
		/// <returns>The attribute value.</returns>
		public double GetAttribute(string strName, double intDefault)
		{
			// An empty or missing value, or one double.TryParse rejects, yields the default, so
			// "abc" with default 1 returns 1.
			double dblResult = intDefault;

			try
			{
				string strValue = GetAttribute(strName);
				if (!string.IsNullOrEmpty(strValue))
				{
					if (!double.TryParse(strValue, out dblResult))
					{
						dblResult = intDefault;
					}
				}
			}
			catch
			{
			}

			return dblResult;
		}

		/// <summary>
		/// Gets the element attribute value.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <param name="blnDefault">The default value in case attribute doesn't exist.</param>
		/// <returns>The attribute value.</returns>
		public bool GetAttribute(string strName, bool blnDefault)
		{
			string strValue = GetAttribute(strName);
			// Only the exact strings "0" and "1" count; "true", "false" or an empty value return
			// the default.
			if (strValue == "0") return false;
			else if (strValue == "1") return true;
			else return blnDefault;
		}

		/// <summary>
		/// Gets the element attribute value.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <param name="chrDefault">The default value in case attribute doesn't exist.</param>
		/// <returns>The attribute value.</returns>
		public char GetAttribute(string strName, char chrDefault)
		{
			string strValue = GetAttribute(strName);
			if (!string.IsNullOrEmpty(strValue))
			{
				// Only the first character of a longer value is returned, so "ab" gives 'a'.
				return strValue[0];
			}
			else
				return chrDefault;
		}

		/// <summary>
		/// Determines whether the attribute identified by strName has a value identified by strValue.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <param name="strValue">Expected value of the attribute.</param>
		public bool IsAttribute(string strName, string strValue)
		{
			return GetAttribute(strName) == strValue;
		}

		/// <summary>
		/// Gets the attribute value, taken from the parent elements when not set on this element.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <returns>The element attribute value.</returns>
		public string GetInheritedAttribute(string strName)
		{
			string strValue = GetAttribute(strName);
			// An empty value counts as not set, so the lookup continues up the parent chain and
			// returns an empty string when no ancestor has a value.
			if (String.IsNullOrEmpty(strValue))
			{
				if (this.Parent != null)
				{
					return this.Parent.GetInheritedAttribute(strName);
				}
			}
			return strValue;
		}

		/// <summary>
		/// Gets the element attribute value.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <returns>The element attribute value, or an empty string in case the attribute doesn't exist.</returns>
		public string GetAttribute(string strName)
		{
			return GetAttribute(strName, string.Empty);
		}

		/// <summary>
		/// Gets the element attribute value.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <param name="strDefault">The default value in case attribute doesn't exist.</param>
		/// <returns>The attribute value.</returns>
		public string GetAttribute(string strName, string strDefault)
		{
			if (this.mobjAttributes != null)
			{
				if (this.mobjAttributes.ContainsKey(strName))
				{
					// A stored null value is returned as null, not as the default, because the key
					// still exists.
					return this.mobjAttributes[strName];
				}
				else
				{
					return strDefault;
				}
			}
			else
			{
				return strDefault;
			}
		}

		/// <summary>
		/// Determines that the element contains the specified attribute.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		public bool HasAttribute(string strName)
		{
			if (this.mobjAttributes != null && !String.IsNullOrEmpty(strName))
			{
				return this.mobjAttributes.ContainsKey(strName);
			}

			return false;
		}

		/// <summary>
		/// Acquires a string representation for this item.
		/// </summary>
		/// <returns>A <see cref="T:System.String"/> that represents the current element.</returns>
		public override string ToString()
		{
			System.Text.StringBuilder objResult = new StringBuilder();
			if (mobjAttributes != null)
			{
				foreach (string strAtt in this.mobjAttributes.Keys)
				{
					objResult.AppendFormat(" {0}=\"{1}\"",strAtt, this.GetAttribute(strAtt));
				}
			}
			return string.Format("<{0}{1}>", mstrElementTag, objResult.ToString());
		}

		/// <summary>
		/// Determines whether the event of enmEventType is a critical event.
		/// </summary>
		/// <param name="enmEventType">The event type.</param>
		/// <returns><c>true</c> if the specified event is a critical event; otherwise, <c>false</c>.</returns>
		public virtual bool IsCriticalEvent(EventTypes enmEventType)
		{
			return false;
		}

		/// <summary>
		/// Determines whether the specified event is a critical one.
		/// </summary>
		/// <param name="enmEventType">The event type.</param>
		/// <param name="blnRecursive">if set to <c>true</c> [BLN recursive].</param>
		/// <returns><c>true</c> if the specified event is a critical event; otherwise, <c>false</c>.</returns>
		public virtual bool IsCriticalEvent(EventTypes enmEventType, bool blnRecursive)
		{
			return false;
		}

		/// <summary>
		/// Appeds the child to this element state.
		/// </summary>
		/// <param name="objElementState">The element state.</param>
		protected virtual void AppedChildInternal(ElementState objElementState)
		{
			// Removing and then adding again moves an existing child to the end of the collection
			// instead of storing it twice.
			if (this.ElementsInternal.Contains(objElementState))
			{
				this.ElementsInternal.Remove(objElementState);
			}

			this.ElementsInternal.Add(objElementState);
		}

		/// <summary>
		/// Determines whether the specified element is child of this element.
		/// </summary>
		/// <param name="objElementState">The element.</param>
		/// <returns><c>true</c> if the specified element is a child; otherwise, <c>false</c>.</returns>
		protected bool IsChild(ElementState objElementState)
		{
			return objElementState.Parent == this;
		}

		/// <summary>
		/// If the attribute update mode is set to Update, then the method raises attributes changed events and 
		/// updates the current attribute status updatred state.
		/// </summary>
		protected virtual void CommitAttributesChanges()
		{
			try
			{
				// Each attribute notification is isolated, so one failing handler does not stop
				// the others from being raised.
				foreach (string strAttribute in this.mobjChangedAttributes)
				{
					try
					{
						this.OnAttributeChange(strAttribute);
					}
					catch (Exception)
					{
					}
				}
			}
			finally
			{
				// The pending list and the flag are cleared even if the loop exits early, so the
				// same changes are not raised again on the next commit.
				this.mobjChangedAttributes.Clear();
				SetFlag(mcntAttributesChanged, false);
			}
		}

		/// <summary>
		/// Called when [attribute has changed].
		/// </summary>
		protected virtual void OnAttributeChange(string strAttribute)
		{
			// Server attribute codes are turned into the names of the properties that read them,
			// so bindings on those properties refresh.
			if (strAttribute == "TX")
			{
				this.OnPropertyChanged("Text");
			}
			else if (strAttribute == "TP")
			{
				this.OnPropertyChanged("Type");
			}
			else if (strAttribute == "VLB")
			{
				this.OnPropertyChanged("Value");
			}
			else if (strAttribute == "S")
			{
				this.OnPropertyChanged("Style");
			}
			else if (strAttribute == "IM")
			{
				this.OnPropertyChanged("Image");
			}
			else if (strAttribute == "I")
			{
				this.OnPropertyChanged("Icon");
			}
			else if (strAttribute == "M")
			{
				this.OnPropertyChanged("Menu");
			}
			else if (strAttribute == "REV")
			{
				this.OnPropertyChanged("Revision");
			}
			else if (strAttribute == "BR")
			{
				// One border attribute feeds two properties, so both are raised.
				this.OnPropertyChanged("BorderThickness");
				this.OnPropertyChanged("BorderBrush");
			}
			else if (strAttribute == "FN")
			{
				this.OnPropertyChanged("FontSize");
				this.OnPropertyChanged("FontStyle");
				this.OnPropertyChanged("FontWeight");
				this.OnPropertyChanged("FontFamily");
			}

			// The binding delegate is told about every attribute, including codes with no matching
			// property here.
			if (this.mobjDelegate != null)
			{
				this.mobjDelegate.OnAttributeChangeInternal(strAttribute);
			}
		}

		/// <summary>
		/// Raises PropertyChanged event.
		/// </summary>
		/// <param name="strProperty">The name of the property that has been changed.</param>
		protected virtual void OnPropertyChanged(string strProperty)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(strProperty));
			}
		}

		/// <summary>
		/// Sets a flag by id.
		/// </summary>
		/// <param name="flag">The flag identifier.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		protected void SetFlag(UInt16 flag, bool value)
		{
			if (value)
			{
				mintFlags |= flag;
			}
			else
			{
				// The complement is taken as an int, so the result is cast back to UInt16 after
				// masking.
				mintFlags = (UInt16)(mintFlags & (~flag));
			}
		}

		/// <summary>
		/// Gets a flag by id.
		/// </summary>
		/// <param name="flag">The flag.</param>
		/// <returns><c>true</c> if the flag is set; otherwise, <c>false</c>.</returns>
		protected bool GetFlag(UInt16 flag)
		{
			return ((mintFlags & flag) != 0);
		}

		/// <summary>
		/// Determines whether the specified attribute name is an XML or element attribute.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		private bool IsAttribute(string strName)
		{
			bool blnResult = true;

			// The id attributes are never stored in the attribute dictionary; they are skipped
			// silently.
			blnResult &= strName != "Id";
			blnResult &= strName != "mId";
			blnResult &= strName != "oId";

			return blnResult;
		}

		/// <summary>
		/// Sets the attribute.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <param name="blnValue">The value.</param>
		public void SetAttribute(string strName, bool blnValue)
		{
			SetAttribute(strName, blnValue ? "1" : "0");
		}

		/// <summary>
		/// Sets the attribute.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <param name="intValue">The value.</param>
		public void SetAttribute(string strName, int intValue)
		{
			SetAttribute(strName, intValue.ToString());
		}

		/// <summary>
		/// Sets the attribute.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <param name="strValue">The value.</param>
		public void SetAttribute(string strName, string strValue)
		{
			// Client mode stores the value but does not queue it for commit; the change is raised
			// right away unless a server update is in progress.
			this.SetAttribute(strName, strValue, UpdateMode.Client);

			if (!mblnIsSuspended)
			{
				this.OnAttributeChange(strName);
			}
	}

		/// <summary>
		/// Sets the attribute.
		/// </summary>
		/// <param name="strName">Name of the attribute.</param>
		/// <param name="strValue">The value.</param>
		/// <param name="enmUpdateMode">The update mode.</param>
		private void SetAttribute(string strName, string strValue, UpdateMode enmUpdateMode)
	{
			// Only server-driven modes queue the change for the next commit; Client mode only
			// stores the value.
			bool blnAttributesChangeEvent = (enmUpdateMode == UpdateMode.Update || enmUpdateMode == UpdateMode.Refresh || enmUpdateMode == UpdateMode.Create);

				if (this.IsAttribute(strName))
				{
					
				//Creates a dictionary when needed.
				if (this.mobjAttributes == null)
					{
					this.mobjAttributes = new Dictionary<string, string>();
				}

				bool blnChanged = false;
				if (mobjAttributes.ContainsKey(strName))
				{
					// Writing the same value again is not a change and raises nothing.
					if (this.mobjAttributes[strName] != strValue)
					{
						blnChanged = true;
					}
				}
				else
				{
					blnChanged = true;
				}

				if (blnChanged)
				{
					this.mobjAttributes[strName] = strValue;

					if (blnAttributesChangeEvent)
					{
						this.OnAttributeChanged(strName, enmUpdateMode);
					}
				}
			}
		}

		/// <summary>
		/// Sets the element attributes.
		/// </summary>
		/// <param name="objXmlReader">The obj XML reader.</param>
		/// <param name="enmUpdateMode">The update mode.</param>
		private void SetAttributes(XmlReader objXmlReader, UpdateMode enmUpdateMode)
		{
			List<string> objRemoveList = null;
			if (enmUpdateMode == UpdateMode.Refresh)
			{
				// A Refresh replaces the whole attribute set, so every name the reader supplies is
				// recorded to find attributes that are no longer sent.
				objRemoveList = new List<string>();
			}

			if (objXmlReader.HasAttributes)
			{
				if (objXmlReader.MoveToFirstAttribute())
				{
					do
					{
						if (objRemoveList != null)
						{
							objRemoveList.Add(objXmlReader.LocalName);
						}

						this.SetAttribute(objXmlReader.LocalName, objXmlReader.Value, enmUpdateMode);
					}
					while (objXmlReader.MoveToNextAttribute());
				}

				// The reader is returned to the element node so the caller can keep reading child
				// content.
				objXmlReader.MoveToElement();
			}

			if ((enmUpdateMode == UpdateMode.Create) ||
				(enmUpdateMode == UpdateMode.Refresh))
			{
				// Create and Refresh count as new revisions; Update does not change the revision.
				this.mintRevision++;
				this.SetFlag(mcntRevisionChanged, true);
			}

			if (objRemoveList != null && this.mobjAttributes != null)
			{
				// The keys are copied first because SetAttribute changes the dictionary while the
				// loop runs.
				List<string> objAttrList = new List<string>(this.mobjAttributes.Keys);

				foreach (string strAttr in objAttrList)
				{
					if (!objRemoveList.Contains(strAttr))
					{
						// Attributes missing from a Refresh are set to null, not removed, so
						// HasAttribute stays true and GetAttribute returns null for them.
						this.SetAttribute(strAttr, null, enmUpdateMode);
					}
				}
			}
		}

		/// <summary>
		/// Called an attribute in this element has changed.
		/// </summary>
		/// <param name="strName">Attribute name.</param>
		/// <param name="enmUpdateMode">The update mode.</param>
		internal virtual void OnAttributeChanged(string strName, UpdateMode enmUpdateMode)
	{
		// Changes made during the same response in which the element was created are not queued;
		// only elements from earlier responses record them for commit.
		if (ResponseId != this.Session.ResponseId)
		{
			this.SetFlag(mcntAttributesChanged, true);
			if (!mobjChangedAttributes.Contains(strName))
			{
				mobjChangedAttributes.Add(strName);
			}
		}
	}

	/// <summary>
	/// Gets the element delegate.
	/// </summary>
	public Gizmox.WebGUI.Silverlight.Controls.BindingDelegate Delegate
	{
		get
		{
			return this.mobjDelegate;
		}
	}

	/// <summary>
	/// Sets the DataContext.
	/// </summary>
	/// <param name="objDelegate">The use control delegate.</param>
	internal void SetDelegate(BindingDelegate objDelegate)
	{
		this.mobjDelegate = objDelegate;
		// The delegate is given its owner as soon as it is set, so it can read this element's
		// attributes.
		objDelegate.SetOwner(this);
	}

	/// <summary>
	/// Gets the path queue under the root element, starting with this element (first) to the 
	/// topmost element(last).
	/// </summary>
	/// <returns>The path queue from the first to the last element</returns>
	internal Queue<ElementState> GetPathQueue()
	{
		// Dequeuing gives this element first and the root last.
		Queue < ElementState> objPathQueue = new Queue<ElementState>();
		return this.GetPathQueue(objPathQueue);
	}

	/// <summary>
	/// Adds this element and its parents to the path queue.
	/// </summary>
	/// <param name="objPathQueue">The path queue.</param>
	/// <returns>The path queue from the first to the last element</returns>
	internal Queue<ElementState> GetPathQueue(Queue<ElementState> objPathQueue)
	{
		objPathQueue.Enqueue(this);
		if (this.Parent != null)
		{
			this.Parent.GetPathQueue(objPathQueue);
		}
		return objPathQueue;
	}

	/// <summary>
	/// Appeds the child to this element state.
	/// </summary>
	/// <param name="objElementState">The element state.</param>
	internal void AppedChild(ElementState objElementState)
	{
		bool blnRevise = false;

		// An element coming from a different response, or one being moved under this parent, is
		// marked as added.
		if (this.ResponseId != objElementState.ResponseId)
		{
			blnRevise = true;
		}

		if (objElementState.Parent != this)
		{
			objElementState.SetParent(this);
			blnRevise = true;
		}

		if (blnRevise)
		{
			objElementState.SetFlag(mcntAdded, true);
		}

		this.AppedChildInternal(objElementState);
	}

	/// <summary>
	/// Revises the element and apply the changes required.
	/// </summary>
	internal virtual void Commit()
	{
		// A removed element detaches itself from its parent and skips its own pending revision and
		// attribute changes.
		if (this.IsRemoved)
		{
			if (this.Parent != null)
			{
				this.Parent.RemoveChild(this);
			}
		}
		else
		{

			if (this.IsRevisionChanged)
			{
				// The revision flag is cleared before the "REV" change is queued, so the next
				// commit raises Revision only once.
				this.SetFlag(mcntRevisionChanged, false);
				this.OnAttributeChanged("REV", UpdateMode.Update);
			}

			if (this.mobjElements != null)
			{
				// Children are committed before this element's attributes, so child changes,
				// including "Elements", are queued before the notifications are raised.
				this.mobjElements.Commit();
			}

			if (this.IsAttributesChanged)
			{
				this.CommitAttributesChanges();
			}
		}
	}

	/// <summary>
	/// Deletes the element.
	/// </summary>
	internal virtual void Delete()
	{
		this.SetFlag(mcntRemoved, true);
	}

	/// <summary>
	/// Deletes the element.
	/// </summary>
	internal virtual void DeleteContent()
	{
		if (this.mobjElements != null)
		{
			int intDeleted = 0;

			foreach (ElementState objSubInstance in this.mobjElements)
			{
				// Children are only marked removed here; they leave the collection when they are
				// committed.
				objSubInstance.Delete();
				intDeleted++;
			}
		}
	}

	/// <summary>
	/// Initializes the specified XmlReader
	/// </summary>
	/// <param name="objXmlReader">The XmlReader</param>
	internal virtual void Initalize(XmlReader objXmlReader)
	{
		//Set the xml element properties
		this.mstrElementTag = objXmlReader.LocalName;
		// The tag is set before attributes are applied, so change handlers see the element name.
		this.SetAttributes(objXmlReader, UpdateMode.Create);
	}

	/// <summary>
	/// Removes the child and clears it content.
	/// </summary>
	/// <param name="objElementState">The element state.</param>
	internal virtual void RemoveChild(ElementState objElementState)
	{
		if (this.mobjElements != null)
		{
			this.ElementsInternal.Remove(objElementState);
		}
	}

	/// <summary>
	/// Sets the parent for this element.
	/// </summary>
	/// <param name="objParent">The Parent element.</param>
	internal virtual void SetParent(ElementState objParent)
	{
		if (this.mobjParent != objParent) 
		{
			this.mobjParent = objParent; 
		}
	}

	/// <summary>
	/// Undeletes the element.
	/// </summary>
	internal void Undelete(int intOrderTracker)
	{
		this.SetFlag(mcntRemoved, false);
		this.mintOrderTracker = intOrderTracker;
	}

	/// <summary>
	/// Updates the element attributes.
	/// </summary>
	/// <param name="objXmlReader">The XmlReader</param>
	/// <param name="enmUpdateMode">The update mode required.</param>
	internal virtual void Update(XmlReader objXmlReader, UpdateMode enmUpdateMode)
	{
		// While the server update runs, the public SetAttribute does not raise changes at once;
		// server-driven changes wait for Commit.
		this.mblnIsSuspended = true;
		this.SetAttributes(objXmlReader, enmUpdateMode);
		this.mblnIsSuspended = false;

	}

	#region Disposing

	/// <summary>
	/// Gets or sets a value indicating whether this instance is disposed.
	/// </summary>
	/// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.</value>
	private bool IsDisposed
	{
		get
		{
			return GetFlag(mcntDisposed);
		}
		set
		{
			SetFlag(mcntDisposed, value);
		}
	}

	/// <summary>
	/// Disposes the associated instance.
	/// </summary>
	void IDisposable.Dispose()
	{
		if (!IsDisposed)
		{
			// The flag is set before the virtual dispose runs, so disposing again or the finalizer
			// does nothing.
			this.IsDisposed = true;
			this.Dispose(true);
		}
	}

	/// <summary>
	/// Dispose of the ElementState.
	/// </summary>
	/// <param name="blnDisposing">Determines whether dispose was invoked manually or by the sevice.</param>
	protected virtual void Dispose(bool blnDisposing)
	{
	}

	/// <summary>
	/// Destructor that is sent to the service to permform the dispose process on the attached object instance.
	/// </summary>
	~ElementState()
	{
		if (!IsDisposed)
		{
			this.IsDisposed = true;
			// When called from the finalizer, derived classes get false and should not touch other
			// managed objects.
			Dispose(false);
		}
	}
	#endregion

	#region IBindable Members

	object IBindable.GetValue(string strBindingPath)
	{
		// The binding path is used directly as the attribute code.
		return this.GetAttribute(strBindingPath);
	}

	void IBindable.SetValue(string strBindingPath, object objValue)
	{
		
	}

	#endregion
}
}
