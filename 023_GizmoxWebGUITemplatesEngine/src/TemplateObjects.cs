namespace Gizmox.WebGUI.Templates.Engine
{
    /// <summary>
    /// Collection of the element templates that make up a class.
    /// </summary>
    public class ClassElementTemplates : CodeElements<ClassElementTemplate>
    {
 
    }

    /// <summary>
    /// An enumeration of all the possible access modifiers
    /// </summary>
    public enum AccessModifier
    {
        Public,
        Protected,
        Private,
        Internal
    };
}
