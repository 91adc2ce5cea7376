/*
 * Internal editor class holding a component container, created only when InitializeComponent runs.
 */
using System.ComponentModel;

namespace Gizmox.WebGUI.Forms.Office
{
    internal class RichTextEditor
    {
        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        public RichTextEditor()
        {
        }
    }
}
