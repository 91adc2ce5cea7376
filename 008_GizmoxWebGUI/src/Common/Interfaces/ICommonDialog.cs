namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// A common dialog (file, color, font) shown for a form.
    /// </summary>
    public interface ICommonDialog
    {
    }
}
