using System.Web.UI;

// The scripts and images the controls hand out through WebResource.axd.
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Scripts.jquery.js", "text/javascript")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Scripts.jquery.kbframe.js", "text/javascript")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Scripts.jquery.kbeditor.js", "text/javascript")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Scripts.jquery.kbcomments.js", "text/javascript")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Scripts.shBrushAS3.js", "text/javascript")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Images.up.png", "image/png")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Images.down.png", "image/png")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Images.delete.png", "image/png")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Images.edit.png", "image/png")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Images.submit.png", "image/png")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Images.cancel.png", "image/png")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Images.submitarticle.gif", "image/gif")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Images.expand.gif", "image/gif")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Images.collapse.gif", "image/gif")]
[assembly: WebResource("Gizmox.WebGUI.Forms.KB.Engine.Images.unknowntype.gif", "image/gif")]
