namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// A form as the server core sees it.
    /// </summary>
    public interface IForm
    {
        /// <summary>
        /// Gets the form's caption.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Closes the form.
        /// </summary>
        void Close();
    }
}
