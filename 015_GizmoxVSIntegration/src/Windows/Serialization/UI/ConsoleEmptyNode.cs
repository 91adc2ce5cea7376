/*
 * A placeholder tree node type with no members of its own.
 */
using System.Windows.Forms;

namespace Gizmox.VSIntegration.Windows.Serialization.UI
{
	public class ConsoleEmptyNode: TreeNode
	{
	}
}
