/*
 * Lets an element collection produce a string using a template resolver.
 */
using Gizmox.WebGUI.Templates.Engine.Resolvers;
namespace Gizmox.WebGUI.Templates.Engine
{
    interface ICodeElements
    {
        string Save(ITemplateResolver objResolver);
    }
}
