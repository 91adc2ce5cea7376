namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Auto complete mode.
    /// </summary>
    public enum BindableAutoCompleteMode
    {
        None = 0,
        Suggest = 1,
        Append = 2,
        SuggestAppend = 3
    }

    /// <summary>
    /// Drop down style.
    /// </summary>
    public enum BindableDropDownStyle
    {
        CustomDropDown = 4,
        DropDown = 1,
        DropDownList = 2,
        Simple = 0
    }

    /// <summary>
    /// Form border style.
    /// </summary>
    public enum BindableFormBorderStyle
    {
        Fixed3D = 2,
        FixedDialog = 3,
        FixedSingle = 1,
        FixedToolWindow = 5,
        None = 0,
        Sizable = 4,
        SizableToolWindow = 6
    }

    /// <summary>
    /// Picture box size mode.
    /// </summary>
    public enum BindablePictureBoxSizeMode
    {
        AutoSize = 2,
        CenterImage = 3,
        Normal = 0,
        StretchImage = 1
    }

    /// <summary>
    /// Popup placement mode.
    /// </summary>
    public enum BindablePlacementMode
    {
        /// <summary>
        /// Values are distinct bits, so modes can be combined, as in Bottom | Right.
        /// </summary>
        Absolute = 1,
        Relative = 2,
        Bottom = 4,
        Center = 8,
        Right = 16,
        AbsolutePoint = 32,
        RelativePoint = 64,
        Mouse = 128,
        MousePoint = 256,
        Left = 512,
        Top = 1024,
        Custom = 2048,
        AbsoluteRight = 4096
    }

    /// <summary>
    /// Property grid editor type.
    /// </summary>
    public enum BindablePropertyGridEditorType
    {
        DropDown = 0,
        Dialog = 1,
        None = 2
    }

    /// <summary>
    /// Sorting direction.
    /// </summary>
    public enum BindableSortingDirection
    {
        None = 0,
        /// <summary>
        /// The member name is spelled as shown; renaming it breaks any code that refers to it.
        /// </summary>
        Acsending = 1,
        Descending = 2
    }

    /// <summary>
    /// Text and image relation.
    /// </summary>
    public enum BindableTextImageRelation
    {
        /// <summary>
        /// Values 1, 2, 4 and 8 are single bits, with 0 for Overlay.
        /// </summary>
        ImageAboveText = 1,
        ImageBeforeText = 4,
        Overlay = 0,
        TextAboveImage = 2,
        TextBeforeImage = 8
    }

    /// <summary>
    /// Error icon alignment.
    /// </summary>
    public enum ErrorIconAlignmentEnum
    {
        TopLeft = 0,
        TopRight = 1,
        MiddleLeft = 2,
        MiddleRight = 3,
        BottomLeft = 4,
        BottomRight = 5
    }
}
