using Gizmox.WebGUI.Templates.Engine;

namespace Gizmox.WebGUI.Templates
{
    /// <summary>
    /// A template used to create inherited classes. This type of classes can inherit both GUI controls and 
    /// non-visual classes.
    /// </summary>
    public class InheritedTemplate : ClassTemplate
    {
        private string mstrBaseClass;
        private string mstrBaseNamespace;

        /// <summary>
        /// Gets or sets the class name of the base class
        /// </summary>
        public string BaseClass
        {
            get
            {
                return mstrBaseClass;
            }

            set
            {
                mstrBaseClass = value;
            }
        }

        /// <summary>
        /// Gets or sets the namespace of the base class
        /// </summary>
        public string BaseNamespace
        {
            get
            {
                return mstrBaseNamespace;
            }

            set
            {
                mstrBaseNamespace = value;
            }
        }

        /// <summary>
        /// Inherited classes get a designer template that is bound to this template as its owner.
        /// </summary>
        protected override DesignerTemplate CreateDesigner()
        {
            return new DesignerTemplate(this);
        }
    }
}
