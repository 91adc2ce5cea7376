namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// Marks the form an application shows while its session is not logged on.
    /// </summary>
    public interface ILogonForm
    {
    }
}
