/*
 * Keyed collection of method templates, rendered in insertion order.
 */
using Gizmox.WebGUI.Templates.Engine.Resolvers;

namespace Gizmox.WebGUI.Templates.Engine
{
  public class MethodTemplates : CodeElements<MethodTemplate>
  {
  }
}
