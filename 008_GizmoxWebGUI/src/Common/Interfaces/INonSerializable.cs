namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// Marks an object that is rebuilt per request and never kept in a serialized session.
    /// </summary>
    public interface INonSerializable
    {
    }
}
