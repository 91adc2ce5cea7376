/*
 * Base of the template tree. Each element keeps its owner and renders a text template from a
 * resolver line by line, replacing tokens such as [!output Name] with the value of its own public
 * property Name. Tokens it cannot supply are passed up the owner chain. Collection-valued
 * properties render each child through the child's own template, using the resolver stored by the
 * last Save call.
 */
using System;
using System.Reflection;
using System.IO;
using System.ComponentModel;
using System.Reflection.Emit;
using System.Text.RegularExpressions;
using Gizmox.WebGUI.Templates.Engine.Resolvers;
using System.ComponentModel.Design;
using Gizmox.WebGUI.Templates.Engine.Generators;
using Microsoft.Win32;

namespace Gizmox.WebGUI.Templates.Engine
{
  public class CodeElementTemplate
  {
    #region Item Popertyes

    public virtual String Language
    {
      get
      {
        // Language is inherited from the owner. An element with no owner reports an empty string
        // unless a subclass overrides this property.
        if (mobjOwner != null)
        {
          return mobjOwner.Language;
        }
        return "";
      }
      set
      {
        if (mobjOwner != null)
        {
          mobjOwner.Language = value;
        }
      }
    }

    public virtual String ClassName
    {
      get
      {
        if (mobjOwner != null)
        {
          return mobjOwner.ClassName;
        }
        return "";
      }
    }

    /// <summary>
    /// Gets the owner template.
    /// </summary>
    public CodeElementTemplate Owner
    {
      get
      {
        return mobjOwner;
      }
    }
		
    public virtual String CodeElementKey
    {
      get
      {
        // The default key is the hash code as text. CodeElements uses it as the collection key,
        // and adding a second item with an equal key throws.
        return this.GetHashCode().ToString();
      }
    }


    #endregion

    #region Data Memmbers

    private static Regex mobjRegex = null;
    private CodeElementTemplate mobjOwner = null;

    // Cache the resolver.
    private ITemplateResolver mobjLastResolver = null;

    #endregion

    #region Ctor

    static CodeElementTemplate()
    {
      // Group 1 is the output instruction and group 2 is the property name, which may hold only
      // ASCII letters. For example, "[!comment_output Description]" gives "comment_output" and
      // "Description".
      mobjRegex = new Regex(@"[\[][\!](output|string_output|comment_output)[\s]([A-Za-z]*)[\]]", RegexOptions.Singleline);
    }

    public CodeElementTemplate(CodeElementTemplate objOwner)
    {
      mobjOwner = objOwner;
    }

    #endregion

    #region Methods

    internal void Save(TextWriter objOutput, ITemplateResolver objResolver)
    {
      // The resolver is kept so that collection-valued tokens can render their children while this
      // template is being processed.
      this.mobjLastResolver = objResolver;
      TextReader objTemplate = GetTemplate(objResolver);

      if (objTemplate != null)
      {
        Save(objTemplate, objOutput);
      }
    }

    public virtual void Save(ITemplateGenerator objGenerator,
                              ITemplateResolver objResolver)
    {
      this.mobjLastResolver = objResolver;
    }

    private void Save(TextReader objTemplate, TextWriter objOutput)
    {
      String strLine = null;
      while ((strLine = objTemplate.ReadLine()) != null)
      {
        objOutput.WriteLine(mobjRegex.Replace(strLine, new MatchEvaluator(ProcessToken)));
      }
    }

    private String ProcessToken(Match objMatch)
    {
      // Obtain tag value.
      String strTagName = objMatch.Groups[2].Value;
      // Obtain output instructions
      String strFormating = objMatch.Groups[1].Value;

      try
      {
        // Reflection properties by name.
        PropertyInfo objProperty = ElementType.GetProperty(strTagName);

        if (objProperty != null)
        {
          // Obtain property value.
          object objValue = objProperty.GetValue(this, null);

          if (objValue != null)
          {
            ICodeElements objCodeElements = objValue as ICodeElements;
            // If CodeElements
            if (objCodeElements != null)
            {
              // Assure resolver.
              if (this.mobjLastResolver == null)
              {
                throw new Exception("The resolver can not be null in ProcessToken for CodeElements.");
              }

              return Format(strFormating, objCodeElements.Save(this.mobjLastResolver));
            }

            // Get associated type converter.
            TypeConverter objConverter = TypeDescriptor.GetConverter(objProperty.PropertyType);
            // If has associated converter.
            if (objConverter != null &&
              objConverter.CanConvertTo(typeof(String)))
            {
              // Convert.
              return Format(strFormating, objConverter.ConvertToInvariantString(objValue));
            }
          }
        }
      }
      catch (Exception)
      {}

      // If has owner, delegate to owner.
      if (this.Owner != null)
      {
        // The owner evaluates the same match against its own properties, so a member template can
        // use class-level tokens such as Namespace. At the root, an unresolved token becomes an
        // empty string.
        return this.Owner.ProcessToken(objMatch);
      }

      return "";
    }

    protected virtual String Format(String strFormating, String strOutput)
    {
      switch (strFormating)
      {
        case "comment_output":
          // Each line break in the value starts a new line indented with two tabs and the
          // language's comment prefix, which keeps multi-line text inside a comment.
          return strOutput.Replace("\n", Environment.NewLine + "\t\t " + TemplateUtils.GetCommentPrefix(this.Language));

        case "string_output":
          return TemplateUtils.GetEscapedString(strOutput, this.Language);                    
      }

      return strOutput;
    }

    private TextReader GetTemplate(ITemplateResolver objResolver)
    {
      return objResolver.GetTemplate(TemplateResourceName);
    }

    #endregion

    #region Internal Template Properties

    protected virtual Type ElementType
    {
      get
      {
        return GetType();
      }
    }

    protected virtual String TemplateResourceName
    {
      get
      {
        return String.Format("{0}.{1}", ElementType.Namespace, TemplateName);
      }
    }

    protected virtual String TemplateName
    {
      get
      {
        return String.Format("{0}.{1}.template", ElementType.Name, Language);
      }
    }
		
    internal string GetSubTemplateName(string strSubTemplateName)
    {
      string strFrom = String.Format("{0}.template", Language);
      string strTo =  String.Format("{0}.{1}.template", strSubTemplateName, Language);

      // Example: owner template "WrapperTemplate.cs.template" and sub-template "ProxyClass" give
      // "WrapperTemplate.ProxyClass.cs.template".
      return TemplateName.Replace(strFrom, strTo);
    }

    protected virtual Type OwnerType
    {
      get
      {
        // Requires an owner; without one this throws a NullReferenceException.
        return Owner.GetType();
      }
    }


    #endregion
  }
}
