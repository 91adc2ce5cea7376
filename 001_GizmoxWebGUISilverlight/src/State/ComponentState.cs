using System;
using System.Collections.Generic;
using System.Xml;
using Gizmox.WebGUI.Silverlight.Communication.Convertors;
using Gizmox.WebGUI.Silverlight.Controls;
using System.Windows;

namespace Gizmox.WebGUI.Silverlight.State
{
	/// <summary>
	/// Holds state information for the different components.
	/// </summary>
	public class ComponentState : ElementState
	{
		/// <summary>
		/// Holds the child components.
		/// </summary>
		private ComponentStateCollection mobjComponents;

		/// <summary>
		/// An empty collection of component states.
		/// </summary>
		static ComponentState[] marrEmptyComponentCollection = new ComponentState[] { };

		/// <summary>
		/// Holds the component id.
		/// </summary>
		private string mstrComponentId = string.Empty;

		/// <summary>
		/// Holds the critical events flags.
		/// </summary>
		private int mintEvents = 0;

		/// <summary>
		/// Holds a value indicating whther the component is a member one.
		/// </summary>
		private bool mblnIsMember = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="ComponentState"/> class.
		/// </summary>
		/// <param name="objSession">The session object.</param>
		/// <param name="objOwner">The owner element.</param>
		/// <param name="intOrderTracker">The order tracker value.</param>
		internal ComponentState(Session objSession, ElementState objOwner, int intOrderTracker)
			: base(objSession, objOwner, intOrderTracker)
		{
		}

		/// <summary>
		/// Initializes a component that defines a menuitem.
		/// </summary>
		/// <param name="objXmlReader">The XmlReader</param>
		internal void InitalizeMenuItem(XmlReader objXmlReader)
		{
			base.Initalize(objXmlReader);
			// Menu items take their id straight from the "CD" attribute instead of the session, so
			// it may be null when the attribute is absent.
			this.mstrComponentId = objXmlReader.GetAttribute("CD");
		}

		/// <summary>
		/// Revises the element and apply the changes required.
		/// </summary>
		/// <param name="objXmlReader">The XmlReader</param>
		internal override void Initalize(XmlReader objXmlReader)
		{
			base.Initalize(objXmlReader);
			// The id is resolved through the session from the reader and the nearest parent
			// component, so the parent must be set before Initalize.
			this.mstrComponentId = Session.GetComponentId(objXmlReader, this.ParentComponent);

			//Check whether component is member.
			if (this.mstrComponentId.Contains("_"))
			{
				this.mblnIsMember = true;
			}

			string strEvents = objXmlReader.GetAttribute("E");
			if (!string.IsNullOrEmpty(strEvents))
			{
				if (!string.IsNullOrEmpty(strEvents))
				{
					// int.Parse throws when "E" is not an integer, which stops initialization.
					this.mintEvents = int.Parse(strEvents);
				}
				else
				{
					this.mintEvents = 0;
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="ComponentState"/> Components collection.
		/// </summary>
		private ComponentStateCollection ComponentsInternal
		{
			get
			{
				if (this.mobjComponents == null)
				{
					this.mobjComponents = new ComponentStateCollection(this);
					this.mobjComponents.CollectionChanged += OnComponentsCollectionChanged;
				}

				return this.mobjComponents;
			}
		}

		/// <summary>
		/// Called when [component's collection changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void OnComponentsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Adding or removing child components is queued as a change to "Components", the same
			// way "Elements" is for plain children.
			this.OnAttributeChanged("Components", UpdateMode.Update);
		}

		/// <summary>
		/// Called when [attribute has changed].
		/// </summary>
		/// <param name="strAttribute">The attribute.</param>
		protected override void OnAttributeChange(string strAttribute)
		{
			// The base notifications and the delegate call run first, then the component-only
			// properties.
			base.OnAttributeChange(strAttribute);

			if (strAttribute == "En")
			{
				this.OnPropertyChanged("Enabled");
			}
			else if (strAttribute == "V")
			{
				this.OnPropertyChanged("Visible");
			}
			else if (strAttribute == "RN")
			{
				this.OnPropertyChanged("Rotation");
			}
			else if (strAttribute == "OP")
			{
				this.OnPropertyChanged("Opacity");
			}
			else if (strAttribute == "SCX")
			{
				this.OnPropertyChanged("ScaleX");
			}
			else if (strAttribute == "SCY")
			{
				this.OnPropertyChanged("ScaleY");
			}
			else if (strAttribute == "SKX")
			{
				this.OnPropertyChanged("SkewX");
			}
			else if (strAttribute == "SKY")
			{
				this.OnPropertyChanged("SkewY");
			}
		}

		/// <summary>
		/// Appeds the child to this element state.
		/// </summary>
		/// <param name="objElementState">The element state.</param>
		protected override void AppedChildInternal(ElementState objElementState)
		{
			// Component children go to Components and never to Elements, so a child is listed in
			// only one of the two collections.
			ComponentState objComponent = objElementState as ComponentState;
			if (objComponent != null)
			{
				if (this.ComponentsInternal.Contains(objComponent))
				{
					this.ComponentsInternal.Remove(objComponent);
				}

				this.ComponentsInternal.Add(objComponent);
			}
			else
			{
				base.AppedChildInternal(objElementState);
			}
		}

		/// <summary>
		/// Removes the child and clears it content.
		/// </summary>
		/// <param name="objElementState">The element state.</param>
		internal override void RemoveChild(ElementState objElementState)
		{
			ComponentState objComponent = objElementState as ComponentState;
			if (objComponent != null)
			{
				if (this.mobjComponents != null)
				{
					this.ComponentsInternal.Remove(objComponent);
				}
			}
			else
			{
				base.RemoveChild(objElementState);
			}
		}

		/// <summary>
		/// Gets the child components collection.
		/// </summary>
		/// <value>The Components collection.</value>
		public ICollection<ComponentState> Components
		{
			get
			{
				return this.ComponentsInternal;
			}
		}

		/// <summary>
		/// Gets the value indicating whether the component is a member.
		/// </summary>
		/// <value>The is member value.</value>
		internal bool IsMember
		{
			get
			{
				return this.mblnIsMember;
			}
		}

		/// <summary>
		/// Gets the component Id.
		/// </summary>
		public override string Id
		{
			get
			{
				return this.mstrComponentId;
			}
		}

		/// <summary>
		/// Determines whether the specified event is a critical one.
		/// </summary>
		/// <param name="enmEventType">The event type.</param>
		/// <returns><c>true</c> if the specified event is a critical event; otherwise, <c>false</c>.</returns>
		public override bool IsCriticalEvent(EventTypes enmEventType)
		{
			// "E" is read as a bit mask; for example "6" marks events with the values 2 and 4 as
			// critical, and an event whose bits are not set returns false.
			return ((int)this.GetAttribute("E", 0) & (int)enmEventType) > 0;
		}

		/// <summary>
		/// Determines whether the specified event is a critical one.
		/// </summary>
		/// <param name="enmEventType">The event type.</param>
		/// <param name="blnRecursive">if set to <c>true</c> [BLN recursive].</param>
		/// <returns><c>true</c> if the specified event is a critical event; otherwise, <c>false</c>.</returns>
		public override bool IsCriticalEvent(EventTypes enmEventType, bool blnRecursive)
		{
			if (IsCriticalEvent(enmEventType))
			{
				return true;
			}
			else
			{
				if (blnRecursive)
				{
					if (this.ParentComponent != null)
					{
						// The recursive check goes up through the ancestor components and returns
						// true if any of them marks the event as critical.
						return this.ParentComponent.IsCriticalEvent(enmEventType, blnRecursive);
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Deletes the element.
		/// </summary>
		internal override void DeleteContent()
		{
			base.DeleteContent();
			if (this.mobjComponents != null)
			{
				// Component children are in a separate collection, so they must be marked removed
				// here as well as the plain children in the base class.
				foreach (ComponentState objSubInstance in this.mobjComponents)
				{
					objSubInstance.Delete();
				}
			}
		}

		/// <summary>
		/// Gets the enabled value.
		/// </summary>
		/// <value>The enabled.</value>
		public bool Enabled
		{
			get
			{
				return this.GetAttribute("En", true);
			}
		}

		/// <summary>
		/// Gets the visible value.
		/// </summary>
		/// <value>The visible.</value>
		public Visibility Visible
		{
			get
			{
				// The component is visible unless "V" is exactly "0".
				if (this.GetAttribute("V", true))
				{
					return Visibility.Visible;
				}
				else
				{
					return Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		/// Gets the custom style.
		/// </summary>
		/// <value>The custom style.</value>
		public string CustomStyle
		{
			get
			{
				return GetAttribute("ES");
			}
		}

		/// <summary>
		/// Gets the opacity value.
		/// </summary>
		/// <value>The opacity.</value>
		public double Opacity
		{
			get
			{
				// Opacity and the scales default to 1 and rotation and skews to 0, so missing
				// values leave the visual unchanged.
				return this.GetAttribute("OP", 1);
			}
		}

		/// <summary>
		/// Gets the rotation value.
		/// </summary>
		/// <value>The roation.</value>
		public double Rotation
		{
			get
			{
				return this.GetAttribute("RN", 0);
			}
		}

		/// <summary>
		/// Gets the ScaleX value.
		/// </summary>
		/// <value>The horizontal scale.</value>
		public double ScaleX
		{
			get
			{
				return this.GetAttribute("SCX", 1);
			}
		}

		/// <summary>
		/// Gets the ScaleY value.
		/// </summary>
		/// <value>The vertical scale.</value>
		public double ScaleY
		{
			get
			{
				return this.GetAttribute("SCY", 1);
			}
		}

		/// <summary>
		/// Gets the SkewX value.
		/// </summary>
		/// <value>The horizontal skew.</value>
		public double SkewX
		{
			get
			{
				return this.GetAttribute("SKX", 0);
			}
		}

		/// <summary>
		/// Gets the SkewY value.
		/// </summary>
		/// <value>The vertical skew.</value>
		public double SkewY
		{
			get
			{
				return this.GetAttribute("SKY", 0);
			}
		}

		/// <summary>
		/// Indicates the compoent style.
		/// </summary>
		/// <returns>
		/// The component identifier and style mapping key.
		/// </returns>
		internal string MappingKey
		{
			get
			{
				// An element with no custom style gives a key ending in an underscore, such as
				// "Button_".
				return string.Format("{0}_{1}", this.Name, this.CustomStyle);
			}
		}

		/// <summary>
		/// Revises the element and apply the changes required.
		/// </summary>
		internal override void Commit()
		{
			// Child components are committed before the base commit, so their changes and removals
			// are applied before this component's own attributes are raised.
			if (!this.IsRemoved)
			{
				if (this.mobjComponents != null)
				{
					this.mobjComponents.Commit();
				}
			}

			base.Commit();
		}

		/// <summary>
		/// Dispose of the ElementState.
		/// </summary>
		/// <param name="blnDisposing">Determines whether dispose was invoked manually or by the sevice.</param>
		protected override void Dispose(bool blnDisposing)
		{
			base.Dispose(blnDisposing);

			if (this.mobjComponents != null)
			{
				// Child components are disposed along with their parent; plain element children
				// are not.
				foreach (ComponentState objSubInstance in this.mobjComponents)
				{
					((IDisposable)objSubInstance).Dispose();
				}
			}
		}
	}
}
