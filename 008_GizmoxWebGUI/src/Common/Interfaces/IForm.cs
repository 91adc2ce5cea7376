namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// A form as the server core sees it.
    /// </summary>
    public interface IForm
    {
    }
}
