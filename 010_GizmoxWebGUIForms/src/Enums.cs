/*
 * Defines the option sets that the controls and forms store. Only AnchorStyles is a flag set: its
 * members are powers of two, so sides combine with |. For example, Top | Left is 1 + 4 = 5, and
 * None (0) is the empty set. The other enums number their members from 0 in declaration order, so
 * each first member is that enum's default.
 */
using System;

namespace Gizmox.WebGUI.Forms
{
    [Flags]
    public enum AnchorStyles
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8
    }

    public enum DockStyle
    {
        None,
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }

    public enum BorderStyle
    {
        None,
        FixedSingle,
        Fixed3D
    }

    public enum ErrorBlinkStyle
    {
        BlinkIfDifferentError,
        AlwaysBlink,
        NeverBlink
    }

    public enum PictureBoxSizeMode
    {
        Normal,
        StretchImage,
        AutoSize,
        CenterImage
    }

    public enum FormStyle
    {
        Application,
        Window
    }

    public enum FormStartPosition
    {
        Manual,
        CenterScreen,
        WindowsDefaultLocation,
        WindowsDefaultBounds,
        CenterParent
    }

    public enum ToolBarAppearance
    {
        Normal,
        Flat
    }

    public enum StatusBarPanelAutoSize
    {
        None,
        Spring,
        Contents
    }
}
