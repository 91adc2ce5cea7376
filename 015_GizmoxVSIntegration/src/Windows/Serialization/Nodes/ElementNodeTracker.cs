/*
 * Records which element nodes a traversal has already visited, so each node is processed once. A
 * reference node counts as the node it points to, so reaching one type through several references
 * still counts as a single visit.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;
using System.ComponentModel.Design;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
#pragma warning disable 1591 // Ignore missing xml comment documentation

	/// <summary>
	/// Tracks element nodes that were already handled.
	/// </summary>
	public class ElementNodeTracker
	{
		private List<ElementNode> mobjDoneNodes = new List<ElementNode>();

		/// <summary>
		/// Checks and marks in one step: the first call for a node returns false and records it,
		/// and every later call returns true. The lookup uses List.Contains, so its cost grows
		/// linearly with the number of visited nodes.
		/// </summary>
		public bool IsDone(ElementNode objElementNode)
		{

			ReferenceNode objReferenceNode = objElementNode as ReferenceNode;
			if (objReferenceNode != null)
			{
				objElementNode = objReferenceNode.ReferencedNode;
			}
			if (this.mobjDoneNodes.Contains(objElementNode))
			{
				return true;
			}
			else
			{
				this.mobjDoneNodes.Add(objElementNode);
				return false;
			}
		}

	}
	
	#pragma warning restore 1591 // Ignore missing xml comment documentation
}
