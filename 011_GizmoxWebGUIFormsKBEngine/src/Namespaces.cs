// Namespaces the files import that hold no classes of this library.
namespace Gizmox.WebGUI.Forms.KB.Engine.Config { }
namespace Gizmox.WebGUI.Forms.KB.Engine.Configuration { }
namespace Gizmox.WebGUI.Forms.KB.Engine.Utils { }
namespace Gizmox.WebGUI.Forms.KB.Engine.UI.Elements { }
