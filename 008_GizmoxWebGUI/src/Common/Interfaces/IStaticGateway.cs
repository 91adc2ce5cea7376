namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// Marks a static gateway: a type whose public static methods the client may request at the
    /// addresses OfflineDataStaticGateway builds. The router answers no other type.
    /// </summary>
    public interface IStaticGateway
    {
    }
}
