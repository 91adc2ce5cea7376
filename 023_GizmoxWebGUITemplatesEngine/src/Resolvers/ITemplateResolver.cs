/*
 * Looks up templates by name: checks existence or returns a TextReader.
 */
using System.IO;
namespace Gizmox.WebGUI.Templates.Engine.Resolvers
{
    public interface ITemplateResolver
    {
        TextReader GetTemplate(string strTemplateName);
        bool TemplateExists(string strTemplateName);
    }
}
