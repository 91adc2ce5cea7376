/*
 * A tree node for an exception; its base node is built from the exception's message, and it
 * reports fixed Assembly and Errors icon names.
 */
using System;
using EnvDTE;

using System.Reflection;
using System.Drawing;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
    public class ErrorNode : ElementNode
    {
        public ErrorNode(ElementNode objParent, Exception objException)
            : base(objParent, objException.Message)
        {
        }

        public override String Icon
        {
            get { return "Assembly"; }
        }

        public override String StateIcon
        {
            get { return "Errors"; }
        }
    }
}
