/*
 * Property member template holding the designer metadata that wrapper templates copy from property
 * descriptors. It also offers string forms of that metadata, ready to be placed into generated
 * code.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Gizmox.WebGUI.Templates.Engine
{
  public class PropertyTemplate : MemberTemplate
  {
    #region Data Members
    private DesignerSerializationVisibility menmDesignerSerializationVisibility;

    private String mstrDescription;

    private String mstrCategory;
    private string mstrModifiers = "";
    private bool mstrIsReadOnly;
    private bool mstrIsBrowsable;

    #endregion
	
    #region Ctor
    public PropertyTemplate(CodeFileTempleate objOwner)
      : base(objOwner)
    {
    }

    public PropertyTemplate(CodeFileTempleate objOwner, string strSubTemplateName, MemberInfo obMemberInfo)
      : base(objOwner, strSubTemplateName, obMemberInfo)
    {
    }

    #endregion
		
    #region Properties

    public override string Name
    {
      get
      {
        return base.Name;
      }
      set
      {
        base.Name = value;
        // Treats the reflected member as a PropertyInfo. With the short constructor, or when the
        // member is not a property, the cast gives null.
        RefactoredName = TemplateUtils.GetRefactoredPropertyName(this.mobjMemberInfo as PropertyInfo, Language);
      }
    }

    public bool IsBrowsable
    {
      get
      {
        return mstrIsBrowsable;
      }
      set
      {
        mstrIsBrowsable = value;
      }
    }
    public string Browsable
    {
      get
      {
        // Gives lowercase "true" or "false" for emitting into generated code, whereas the boolean
        // converter in ProcessToken would render IsBrowsable as "True" or "False".
        return IsBrowsable ? "true" : "false";
      }

    }

    public bool IsReadOnly
    {
      get
      {
        return mstrIsReadOnly;
      }
      set
      {
        mstrIsReadOnly = value;
      }
    }

    public string ReadOnly
    {
      get
      {
        // Same lowercase form as Browsable, for the read-only flag.
        return IsReadOnly ? "true" : "false";
      }

    }

    public String Category
    {
      get
      {
        return mstrCategory;
      }
      set
      {
        mstrCategory = value;
      }
    }

    public String Description
    {
      get
      {
        return mstrDescription;
      }
      set
      {
        mstrDescription = value;
      }
    }


    public DesignerSerializationVisibility SerializationVisibility
    {
      get
      {
        return menmDesignerSerializationVisibility;
      }
      set
      {
        menmDesignerSerializationVisibility = value;
      }
    }

    public String SerializationVisibilityCode
    {
      get
      {
        // Fully qualified enum value; e.g. Content gives
        // "System.ComponentModel.DesignerSerializationVisibility.Content".
        return String.Format("{0}.{1}.{2}",typeof(DesignerSerializationVisibility).Namespace, "DesignerSerializationVisibility", SerializationVisibility.ToString());
      }
    }
    #endregion

  }
}
