/*
 * Keyed collection of template elements that renders itself into a single string. ProcessToken
 * calls the ICodeElements Save when a token names such a collection, and each element is written
 * through its own template in insertion order.
 */
using System;
using System.IO;
using Gizmox.WebGUI.Templates.Engine.Resolvers;
using System.Collections.ObjectModel;

namespace Gizmox.WebGUI.Templates.Engine
{
  public class CodeElements<T> : KeyedCollection<String, T>, ICodeElements
  {
    protected override string GetKeyForItem(T objItemElement)
    {
      // Template elements supply their own key; ProxyTypeTemplate, for instance, is keyed by the
      // wrapped type's name.
      CodeElementTemplate objCodeElementTemplate = objItemElement as CodeElementTemplate;

      if (objCodeElementTemplate != null)
      {
        return objCodeElementTemplate.CodeElementKey;
      }

      return objItemElement.GetHashCode().ToString();
    }
		
    #region ICodeElements Members

    string ICodeElements.Save(ITemplateResolver objResolver)
    {
      MemoryStream objStream = new MemoryStream();
      StreamReader objReader = new StreamReader(objStream);
      StreamWriter objWriter = new StreamWriter(objStream);

      foreach (object objItem in this)
      {
        CodeElementTemplate objElement = objItem as CodeElementTemplate;

        if (objElement != null)
        {
          objElement.Save(objWriter, objResolver);
        }
      }

      // The writer must be flushed before the stream is rewound, or buffered text would be missing
      // from it. An empty collection yields an empty string.
      objWriter.Flush();
      objStream.Position = 0;
      string strResult = objReader.ReadToEnd();
      objStream.Close();
      return strResult;
    }

    #endregion
  }
  public class PropertyTemplates : CodeElements<PropertyTemplate>
  {}

}
