/*
 * Generates a wrapper class for a web control type. Setting WrappedControlType lets the class,
 * designer and per-type proxy templates pull that type's events, properties and methods through
 * reflection and TypeDescriptor, turning each into a template bound to a proxy sub-template. For
 * the root control, only members owned by a strict subclass of WebControl, HtmlControl or Control
 * are kept, while proxy types skip that owner check. The constructor hands the discovery services
 * to a static TemplateUtils field, and ReleaseLocalStatics runs once Save has written every file,
 * so construct, configure, then save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Reflection.Emit;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Gizmox.WebGUI.Templates.Engine;
using Gizmox.WebGUI.Templates.Engine.Generators;
using Gizmox.WebGUI.Templates.Engine.Resolvers;
namespace Gizmox.WebGUI.Templates
{
  public class WrapperTemplate : ClassTemplate
  {
    /// <summary>
    /// Contains a local cache for all types and their properties.
    /// </summary>
    private Dictionary<Type, ProxyTypeTemplates> mobjProxyTypeCache = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="WrapperTemplate"/> class.
    /// </summary>
    /// <param name="objDiscoveryServices">The obj discovery services.</param>
    public WrapperTemplate(ICollection<ITypeDiscoveryService> objDiscoveryServices)
    {
      // Create and initialize proxy type cache.
      mobjProxyTypeCache = new Dictionary<Type, ProxyTypeTemplates>();
      // This is a static field, so its value is shared by every WrapperTemplate instance.
      TemplateUtils.mobjDiscoveryServices = objDiscoveryServices;
    }

    #region Methods

    public override void Save(ITemplateGenerator objGenerator, ITemplateResolver objResolver)
    {
      // Save local.
      base.Save(objGenerator, objResolver);
      // Runs only after base.Save has written the class, designer and resources files.
      TemplateUtils.ReleaseLocalStatics();
    }

    protected override DesignerTemplate CreateDesigner()
    {
      // Gives every wrapper a designer template, looked up under the name built from
      // WrapperTemplate.
      return new WrapperDesignerTemplate(this);
    }

    internal EventTemplates GetProxyEvents(Type objTargetType, bool blnIsRoot)
    {
      EventTemplates objEvents = new EventTemplates();

      // The check is on WrappedControlType, not objTargetType, so proxy types also get no members
      // until the wrapped control type is set.
      if (WrappedControlType != null)
      {
        // TypeDescriptor gives the component-model view of the events, including the category,
        // description and browsability that plain reflection lacks.
        EventDescriptorCollection objDescriptors = TypeDescriptor.GetEvents(objTargetType);

        foreach (EventDescriptor objDescriptor in objDescriptors)
        {
          if (ValidMemberOwner(objDescriptor.ComponentType, blnIsRoot))
          {
            // The reflected EventInfo is looked up by the descriptor's name and kept as the
            // template's member info.
            EventTemplate objEvent = new EventTemplate(this, "ProxyEvent", objTargetType.GetEvent(objDescriptor.Name));
            objEvent.Name = objDescriptor.Name;
            objEvent.Type = GetTypeName(objDescriptor.EventType);
            objEvent.Category = objDescriptor.Category;
            objEvent.Description = objDescriptor.Description;
            objEvent.IsBrowsable = objDescriptor.IsBrowsable;
            objEvent.Summary = objDescriptor.Description;

            // Obtain the delegate's parameters.
            MethodInfo objInvokeMethod = objDescriptor.EventType.GetMethod("Invoke");
            if (objInvokeMethod != null)
            {
              objEvent.EventParametersInfo = objInvokeMethod.GetParameters();
            }

            objEvents.Add(objEvent);
          }
        }
      }

      return objEvents;
    }

    internal PropertyTemplates GetProxyProperties(Type objHostedType, bool blnIsRoot)
    {
      PropertyTemplates objProperties = new PropertyTemplates();

      if (WrappedControlType != null)
      {
        PropertyDescriptorCollection objDescriptors = TypeDescriptor.GetProperties(objHostedType);

        foreach (PropertyDescriptor objDescriptor in objDescriptors)
        {
          if (ValidMemberOwner(objDescriptor.ComponentType, blnIsRoot))
          {
            PropertyTemplate objProperty = null;
            // Matches on both name and type. If no such public property exists, the template gets
            // a null member info and is never browsable.
            PropertyInfo objPropertyInfo = objHostedType.GetProperty(objDescriptor.Name, objDescriptor.PropertyType);

            // Read-only descriptors use the "ProxyReadOnlyProperty" sub-template; all others use
            // "ProxyProperty".
            if (objDescriptor.IsReadOnly)
            {
              objProperty = new PropertyTemplate(this, "ProxyReadOnlyProperty", objPropertyInfo);
            }
            else
            {
              objProperty = new PropertyTemplate(this, "ProxyProperty", objPropertyInfo);
            }

            if (objProperty != null)
            {
              objProperty.Name = objDescriptor.Name;
              objProperty.Type = GetTypeName(objDescriptor.PropertyType);
              objProperty.Category = objDescriptor.Category;
              objProperty.Description = objDescriptor.Description;

              // Only writable properties persisted as attributes are browsable.
              bool blnIsBrowsable = false;
              // A property is browsable only when the descriptor is browsable and writable and
              // either no PersistenceModeAttribute is found or the first one found says Attribute.
              // For example, a writable property marked PersistenceMode.InnerProperty ends up not
              // browsable.
              if (objDescriptor.IsBrowsable && !objDescriptor.IsReadOnly && objPropertyInfo != null)
              {
                object[] arrAttributes = objPropertyInfo.GetCustomAttributes(typeof(PersistenceModeAttribute), true);
                if (arrAttributes.Length > 0)
                {
                  if (((PersistenceModeAttribute)arrAttributes[0]).Mode == PersistenceMode.Attribute)
                  {
                    blnIsBrowsable = true;
                  }
                }
                else
                {
                  blnIsBrowsable = true;
                }
              }

              objProperty.IsBrowsable = blnIsBrowsable;
              objProperty.Summary = objDescriptor.Description;
              objProperty.IsReadOnly = objDescriptor.IsReadOnly;
              objProperty.SerializationVisibility = objDescriptor.SerializationVisibility;
              objProperties.Add(objProperty);
            }
          }
        }
      }

      return objProperties;
    }

    internal MethodTemplates GetProxyMethods(Type objHostedType, bool blnIsRoot)
    {
      MethodTemplates objMethods = new MethodTemplates();

      if (WrappedControlType != null)
      {
        // Collects the public instance methods of the type and its bases; ValidMemberOwner then
        // judges each one by its declaring type.
        MethodInfo[] arrMethodInfos = objHostedType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.InvokeMethod);

        foreach (MethodInfo objMethodInfo in arrMethodInfos)
        {
          if (ValidMemberOwner(objMethodInfo.DeclaringType, blnIsRoot) &&
              IsValidMethod(objHostedType, objMethodInfo) &&
              !objMethodInfo.IsSpecialName)
          {
            MethodTemplate objMethod = null;

            // Void methods use "ProxyVoidMethod"; all others use "ProxyMethod".
            if (objMethodInfo.ReturnType == typeof(void))
            {
              objMethod = new MethodTemplate(this, "ProxyVoidMethod", objMethodInfo);
            }
            else
            {
              objMethod = new MethodTemplate(this, "ProxyMethod", objMethodInfo);
            }

            if (objMethod != null)
            {
              // Name is set after construction, and its setter reads Language through the owner
              // chain, which ends at this wrapper.
              objMethod.Name = objMethodInfo.Name;
              objMethod.Type = GetTypeName(objMethodInfo.ReturnType);

              ParameterInfo[] arrParameterInfos = objMethodInfo.GetParameters();

              // Language is compared exactly with "vb"; TemplateUtils decides whether the name
              // occurs only in an ancestor.
              if (Language == "vb" && TemplateUtils.IsMethodNameOnlyExistInAncestor(objMethodInfo))
              {
                objMethod.Modifiers = "Overloads ";
              }

              foreach (ParameterInfo objParameterInfo in arrParameterInfos)
              {
                ParameterTemplate objParameter = new ParameterTemplate(objMethod);
                objParameter.Name = objParameterInfo.Name;
                objParameter.Type = GetTypeName(objParameterInfo.ParameterType);
                objParameter.IsIn = objParameterInfo.IsIn;
                objParameter.IsOut = objParameterInfo.IsOut;
                // By-ref is read from the parameter type, so both ref and out set IsByRef, while
                // IsOut tells them apart.
                objParameter.IsByRef = objParameterInfo.ParameterType.IsByRef;
                objMethod.Parameters.Add(objParameter);
              }

              objMethods.Add(objMethod);
            }
          }
        }
      }

      return objMethods;
    }

    /// <summary>
    /// Drops designer helpers that pair with a property of the hosted type. ShouldSerializeText and
    /// ResetText are skipped when a property named Text exists, and kept otherwise.
    /// </summary>
    internal bool IsValidMethod(Type objHostedType, MethodInfo objMethodInfo)
    {
      // Skip the designer helper methods of existing properties.
      if (objMethodInfo.Name.StartsWith("ShouldSerialize") &&
          objHostedType.GetProperty(objMethodInfo.Name.Substring("ShouldSerialize".Length)) != null)
      {
        return false;
      }

      if (objMethodInfo.Name.StartsWith("Reset") &&
          objHostedType.GetProperty(objMethodInfo.Name.Substring("Reset".Length)) != null)
      {
        return false;
      }

      return true;
    }

    internal string GetTypeName(Type objHostedType)
    {
      return TemplateUtils.GetTypeName(objHostedType, Language);
    }

    /// <summary>
    /// For the root control, a member is kept only if its owner type derives from WebControl,
    /// HtmlControl or Control without being that base class itself. The tests run in that order, so
    /// a type under WebControl is decided by the first test. Owners outside the Control hierarchy,
    /// such as Object, are dropped. For proxy types (blnIsRoot false), every member passes.
    /// </summary>
    private bool ValidMemberOwner(Type objType, bool blnIsRoot)
    {
      if (!blnIsRoot)
      {
        return true;
      }

      Type objWebControlType = typeof(WebControl);
      if (objWebControlType.IsAssignableFrom(objType))
      {
        // Example: a member declared on WebControl itself returns false, while one declared on a
        // subclass of it returns true.
        return objType != objWebControlType;
      }

      Type objHtmlControlType = typeof(HtmlControl);
      if (objHtmlControlType.IsAssignableFrom(objType))
      {
        return objType != objHtmlControlType;
      }

      Type objControlType = typeof(Control);
      if (objControlType.IsAssignableFrom(objType))
      {
        return objType != objControlType;
      }

      return false;
    }

    #endregion

    #region Properties

    private Type mobjWrappedControlType = null;
    
    public Type WrappedControlType
    {
      get
      {
        return mobjWrappedControlType;
      }
      set
      {
        mobjWrappedControlType = value;
      }
    }

    /// <summary>
    /// Full type name for template tokens, or an empty string while no wrapped type is set.
    /// </summary>
    public String HostedControlType
    {
      get
      {
        Type objControlType = WrappedControlType;

        if (objControlType != null)
        {
          return objControlType.FullName;
        }

        return String.Empty;
      }
    }
    
    public String HostedControlName
    {
      get
      {
        Type objControlType = WrappedControlType;

        if (objControlType != null)
        {
          return objControlType.Name;
        }

        return String.Empty;
      }
    }

    /// <summary>
    /// Recomputed on every read, so each token that names it reflects over the wrapped type again.
    /// The root flag applies the filtering that excludes the framework base classes.
    /// </summary>
    public PropertyTemplates HostedControlProperties
    {
      get
      {
        return GetProxyProperties(this.WrappedControlType, true);
      }
    }

    public EventTemplates HostedControlEvents
    {
      get
      {
        return GetProxyEvents(this.WrappedControlType, true);
      }
    }

    public MethodTemplates HostedControlMethods
    {
      get
      {
        return GetProxyMethods(this.WrappedControlType, true);
      }
    }

    #endregion

    #region WrapperDesignerTemplate Class

    internal class WrapperDesignerTemplate : DesignerTemplate
    {
      internal WrapperDesignerTemplate(ClassTemplate objClassTemplate)
        : base(objClassTemplate)
      {
      }
    }

    #endregion

    #region ProxyTypeTemplate Class

    /// <summary>
    /// Nested class for one wrapped type, rendered through the owner's "ProxyClass" sub-template.
    /// Its member lists come from the owning WrapperTemplate with the root filter turned off.
    /// </summary>
    internal class ProxyTypeTemplate :
      ClassElementTemplate
    {
      private Type mobjWrappedType = null;
      internal ProxyTypeTemplate(ClassTemplate objClassTemplate, 
                                 Type objWrappedType) :
        base(objClassTemplate, "ProxyClass")
      {
        mobjWrappedType = objWrappedType;
      }

      public String ProxyType
      {
        get
        {
          return mobjWrappedType.FullName;
        }
      }
      
      public EventTemplates ProxyEvents
      {
        get
        {
          return OwnerWrapperTemplate.GetProxyEvents(mobjWrappedType, false);
        }
      }
		
      public MethodTemplates ProxyMethods
      {
        get
        {
          return OwnerWrapperTemplate.GetProxyMethods(mobjWrappedType, false);
        }
      }

      public PropertyTemplates ProxyTemplates
      {
        get
        {
          return OwnerWrapperTemplate.GetProxyProperties(mobjWrappedType, false);
        }
      }

      private WrapperTemplate OwnerWrapperTemplate
      {
        get
        {
          // Null when the owner is not a WrapperTemplate, in which case the Proxy member
          // properties throw.
          return Owner as WrapperTemplate;
        }

      }

      public Type TargetType
      {
        get
        {
          return mobjWrappedType;
        }
      }

      public String TargetTypeName
      {
        get
        {
          return mobjWrappedType.FullName;
        }
      }

      public String FullName
      {
        get
        {
          // Example: wrapper namespace "My.Controls" and Name "ButtonProxy" give
          // "My.Controls.ButtonProxy".
          return String.Format("{0}.{1}", OwnerWrapperTemplate.Namespace, this.Name);
        }

      }

      public override string CodeElementKey
      {
        get
        {
          // Keying by the wrapped type's full name lets a ProxyTypeTemplates collection hold at
          // most one proxy per type; adding a second proxy for the same type throws.
          return TargetTypeName;
        }
      }
    }

    #endregion

    #region ProxyTypeTemplates Class

    internal class ProxyTypeTemplates :
      CodeElements<ProxyTypeTemplate>
    {}

    #endregion
  }
}
