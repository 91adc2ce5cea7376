/*
 * Immutable event data that carries the position of a rejected mask input and the hint describing
 * the rejection; both values are set once in the constructor and exposed read-only.
 */
namespace Gizmox.WebGUI.Silverlight.Controls
{
    using System;

    public class MaskInputRejectedEventArgs : EventArgs
    {
        private BindableMaskHint hint;
        private int position;

        public MaskInputRejectedEventArgs(int position, BindableMaskHint rejectionHint)
        {
            this.position = position;
            this.hint = rejectionHint;
        }

        public int Position
        {
            get
            {
                return this.position;
            }
        }

        public BindableMaskHint RejectionHint
        {
            get
            {
                return this.hint;
            }
        }
    }
}
