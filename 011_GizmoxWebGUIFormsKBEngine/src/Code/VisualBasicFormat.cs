/*
 * Highlights Visual Basic for CodeFormat: keywords, # directives, apostrophe or REM comments and
 * double-quoted strings, all matched without regard to case.
 */
namespace Gizmox.WebGUI.Forms.KB.Engine.Code
{
    /// <summary>
    /// Formats Visual Basic code.
    /// </summary>
    public class VisualBasicFormat : CodeFormat
    {
        protected override string Keywords
        {
            get
            {
                return "AddHandler AddressOf And AndAlso As Boolean ByRef ByVal Byte Call Case Catch Char Class Const Date Decimal Declare Default Delegate Dim Do Double Each Else ElseIf End Enum Erase Error Event Exit False Finally For Friend Function Get Handles If Implements Imports In Inherits Integer Interface Is Let Lib Like Long Loop Me Mod Module MustInherit MustOverride MyBase MyClass Namespace New Next Not Nothing NotInheritable NotOverridable Object Of On Option Optional Or OrElse Overloads Overridable Overrides ParamArray Partial Private Property Protected Public RaiseEvent ReadOnly ReDim RemoveHandler Resume Return Select Set Shadows Shared Short Single Static Step Stop String Structure Sub SyncLock Then Throw To True Try TypeOf Until Using When While With WithEvents WriteOnly Xor";
            }
        }

        protected override string Preprocessors
        {
            // After a directive word the rest of the line is taken too, so "#End If" and "#Region
            // "Name"" are each one preproc match.
            get { return "#If #Else #ElseIf #End #Region #Const"; }
        }

        protected override string CommentRegEx
        {
            // The \b on each side of REM stops "Remove" from starting a comment. An apostrophe
            // inside "It's" is not a comment, because the string alternative has already consumed
            // the literal from its opening quote.
            get { return @"(?:'|\bREM\b).*?(?=\r|\n|$)"; }
        }

        protected override string StringRegEx
        {
            // Un-doubled, the pattern is ""|".*?". A doubled quote in "a""b" yields the adjacent
            // matches "a" and "b".
            get { return @"""""|"".*?"""; }
        }

        public override bool CaseSensitive
        {
            // Keywords are listed in Pascal case but also match dim or DIM.
            get { return false; }
        }
    }
}
