/*
 * Builds a data grid column whose cells each hold an image box. The column stores three bindings,
 * for stretch, vertical alignment and horizontal alignment, and every cell element that
 * GenerateElement creates applies them, along with the column's display binding for the image
 * source. The nested cell class turns off the image box's own delegate and default bindings, so
 * only the bindings held on the column drive a cell's look. The cell reads those bindings once,
 * when it is built, so they must be set before the grid creates its cells.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight.Common;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableDataGridImageBoxColumn: DataGridBoundColumnBase
    {
        #region Fields
        private BindableDataGridImageBox mobjEditingImageBox;

        /// <summary>
        /// Bindings passed to every cell element. Each stays null until it is set through its
        /// matching property below.
        /// </summary>
        private Binding mobjStretchBinding;
        private Binding mobjVerticalAlignmentBinding;
        private Binding mobjHorizontalAlignmentBinding;
        #endregion Fields

        #region Protected Methods

        protected override FrameworkElement GenerateEditingElement()
        {
            return null;
        }

        /// <summary>
        /// Each cell gets a BindableDataGridImageBox, which applies the bindings held by this
        /// column; its image source comes from the column's display binding.
        /// </summary>
        protected override FrameworkElement GenerateElement()
        {
            // The cell receives the column itself so that its constructor can read the three
            // layout bindings.
            BindableDataGridImageBox objImage = new BindableDataGridImageBox(this);
            // Source comes from DisplayMemberBinding, which the base column provides. The cell's
            // SetBindings override is empty, so this is the cell's only Source binding.
            objImage.SetBinding(BindableImageBox.SourceProperty, this.DisplayMemberBinding);
            return objImage;
        }

        public override void CancelCellEdit(object uneditedValue)
        {
        }

        public override object PrepareCellEdit(DataGridEditingTriggerInfo editingTriggerInfo)
        {
            return null;
        }
        #endregion Protected Methods
        #region Properties

        #region VerticalAlignmentBinding
        public Binding VerticalAlignmentBinding
        {
            get
            {
                return mobjVerticalAlignmentBinding;
            }
            set
            {
                mobjVerticalAlignmentBinding = value;
            }
        }
        #endregion VerticalAlignmentBinding

        #region HorizontalAlignmentBinding
        public Binding HorizontalAlignmentBinding
        {
            get
            {
                return mobjHorizontalAlignmentBinding;
            }
            set
            {
                mobjHorizontalAlignmentBinding = value;
            }
        }
        #endregion HorizontalAlignmentBinding

        #region StretchBinding
        /// <summary>
        /// Changing this after cells exist has no effect on them, because each cell reads the
        /// binding only in its constructor.
        /// </summary>
        public Binding StretchBinding
        {
            get
            {
                return mobjStretchBinding;
            }
            set
            {
                mobjStretchBinding = value;
            }
        }
        #endregion StretchBinding
        #endregion Properties

        #region Contructor
        public BindableDataGridImageBoxColumn()
            : base()
        {
        }
        #endregion Contructor

        #region BindableDataGridImageBox Class

        public class BindableDataGridImageBox : BindableImageBox
        {
            #region Fields
            private BindableDataGridImageBoxColumn mobjColumn;

            #endregion Fields

            /// <summary>
            /// The base BindableImageBox constructor runs first and calls the overridden
            /// SetBindings and SetDelegate before mobjColumn is assigned. Both overrides are empty,
            /// so neither touches the still-null field.
            /// </summary>
            public BindableDataGridImageBox(BindableDataGridImageBoxColumn objColumn)
            {
                mobjColumn = objColumn;

                this.SetBinding(BindableImageBox.StretchProperty, mobjColumn.StretchBinding);
                this.SetBinding(FrameworkElement.VerticalAlignmentProperty, mobjColumn.VerticalAlignmentBinding);
                this.SetBinding(FrameworkElement.HorizontalAlignmentProperty, mobjColumn.HorizontalAlignmentBinding);
            }

            #region Protected Methods

            /// <summary>
            /// Empty, so the cell gets no BindableImageBoxDelegate through BindingManager; its
            /// stretch and alignment come from the column's bindings instead.
            /// </summary>
            protected override void SetDelegate()
            {
            }
            /// <summary>
            /// Sets the binding source.
            /// </summary>
            protected override void SetBindings()
            {
            }

            #endregion Protected Methods

        }
        #endregion BindableDataGridImageBox Class    
    }
}
