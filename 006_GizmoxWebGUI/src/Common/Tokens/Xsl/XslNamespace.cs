// The Xml and Xslt token classes import this namespace; no type of it is used, so it stays empty.
namespace Gizmox.WebGUI.Common.Tokens.Xsl
{
}
