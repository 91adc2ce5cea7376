// Test data: a small skin assembly for CompileDocumentationHelpVWG. Its resources are the .js,
// .css and .xslt files beside it, embedded as "Sample.Skins.ButtonSkin.<file>". Skin stands for
// the framework's skin base class, which the help tree finds by its full name.
using System.ComponentModel;

namespace Gizmox.WebGUI.Forms.Skins
{
	public class Skin
	{
	}
}

namespace Sample.Skins
{
	public class ButtonSkin : Gizmox.WebGUI.Forms.Skins.Skin
	{
		[Description("The color of the button border.")]
		public string BorderColor { get; set; }

		[Description("The background image of the button.")]
		public string BackgroundImage { get; set; }

		[Description("The icon drawn by tplIcon.")]
		public string Icon { get; set; }
	}
}
