namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// A common dialog (file, color, font, message box) shown for a form.
    /// </summary>
    public interface ICommonDialog
    {
        /// <summary>
        /// Gets the dialog's caption.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Gets the dialog's text.
        /// </summary>
        string Text { get; }
    }
}
