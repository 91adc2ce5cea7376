using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	public partial class BindableListBox : BindableListBoxBase
	{

	}
}
