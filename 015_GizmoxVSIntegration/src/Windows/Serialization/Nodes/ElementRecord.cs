using System;
using System.Xml;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
    /// <summary>
    /// A serialization exception found on an element node: its message and how it is fixed.
    /// </summary>
    public abstract class ElementRecord
    {
        #region Members

        private readonly ElementNode mobjElementNode;
        private readonly string mstrMessage;
        private bool mblnIsFixed = false;

        #endregion

        #region C'Tor

        public ElementRecord(ElementNode objElementNode, string strMessage, params object[] arrMesageParams)
        {
            mobjElementNode = objElementNode;
            mstrMessage = string.Format(strMessage, arrMesageParams);
        }

        public ElementRecord(ElementNode objElementNode, string strMessage)
        {
            mobjElementNode = objElementNode;
            mstrMessage = strMessage;
        }

        #endregion

        #region Properties

        /// <summary>The node the record was found on.</summary>
        public ElementNode ElementNode
        {
            get { return mobjElementNode; }
        }

        /// <summary>The record's message.</summary>
        public string Message
        {
            get { return mstrMessage; }
        }

        /// <summary>The name of the type the record belongs to.</summary>
        public string TypeName
        {
            get { return mobjElementNode.TypeName; }
        }

        /// <summary>The name of the assembly the record belongs to.</summary>
        public string AssemblyName
        {
            get { return mobjElementNode.AssemblyName; }
        }

        /// <summary>Whether the record was fixed.</summary>
        public bool IsFixed
        {
            get { return mblnIsFixed; }
        }

        /// <summary>Whether the fix changes no code of a form.</summary>
        public virtual bool IsNonUIFix
        {
            get { return false; }
        }

        public abstract bool IsFixable { get; }

        public abstract string FixMessage { get; }

        public virtual string FixGroupingMessage
        {
            get { return this.Message; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Applies the fix; on success the record is fixed and the node's state is refreshed.
        /// </summary>
        /// <returns>Whether the record is fixed.</returns>
        public bool ApplyFix()
        {
            if (!mblnIsFixed && this.IsFixable && Fix())
            {
                mblnIsFixed = true;
                mobjElementNode.RefreshState();
            }
            return mblnIsFixed;
        }

        protected virtual bool Fix()
        {
            return false;
        }

        internal virtual void WriteReportMessage(SerializationReport objReport, XmlTextWriter objXmlWriter)
        {
            objXmlWriter.WriteString(this.Message);
        }

        #endregion
    }

    /// <summary>
    /// A record that stops the element from being serialized.
    /// </summary>
    public abstract class ElementErrorRecord : ElementRecord
    {
        public ElementErrorRecord(ElementNode objElementNode, string strMessage, params object[] arrMesageParams)
            : base(objElementNode, strMessage, arrMesageParams)
        {
        }

        public ElementErrorRecord(ElementNode objElementNode, string strMessage)
            : base(objElementNode, strMessage)
        {
        }
    }

    /// <summary>
    /// A field typed with a type that is not serializable; fixed by marking the field non serialized.
    /// </summary>
    public class NonSerializableFieldErrorRecord : ElementErrorRecord
    {
        public NonSerializableFieldErrorRecord(FieldNode objElementNode)
            : base(objElementNode, "Field '{0}' of type '{1}' is typed as '{2}' which is not serializable.", objElementNode.Field.Name, objElementNode.Field.DeclaringType.FullName, objElementNode.Field.FieldType.FullName)
        {
        }

        internal override void WriteReportMessage(SerializationReport objReport, XmlTextWriter objXmlWriter)
        {
            TypeNode objFieldTypeNode = TypeNode.TryGetTypeNode(this.FieldNode.FieldTypeNode);
            TypeNode objTypeNode = TypeNode.TryGetTypeNode(this.ElementNode);
            if ((objFieldTypeNode != null) && (objTypeNode != null))
            {
                objXmlWriter.WriteString(String.Format("Field '{0}' of type ", this.FieldNode.Field.Name));
                objReport.WriteTypeReference(objXmlWriter, objTypeNode, false);
                objXmlWriter.WriteString(" is typed as ");
                objReport.WriteTypeReference(objXmlWriter, objFieldTypeNode, false);
                objXmlWriter.WriteString(" which is not serializable.");
            }
            else
            {
                base.WriteReportMessage(objReport, objXmlWriter);
            }
        }

        public override string FixGroupingMessage
        {
            get { return "Fields which are typed as types that are not serializable."; }
        }

        public override bool IsFixable
        {
            get { return this.ElementNode.IsLocked == false; }
        }

        public override string FixMessage
        {
            get { return String.Format("Field '{0}' of type '{1}' will be marked as non serialized.", this.FieldNode.Field.Name, this.FieldNode.Field.DeclaringType.FullName); }
        }

        protected override bool Fix()
        {
            return this.FieldNode.MarkNonSerialized();
        }

        private FieldNode FieldNode
        {
            get { return (FieldNode)this.ElementNode; }
        }
    }

    /// <summary>
    /// A field typed with a type that inherits System.MarshalByRefObject.
    /// </summary>
    public class MarshalByRefObjectFieldErrorRecord : ElementErrorRecord
    {
        public MarshalByRefObjectFieldErrorRecord(FieldNode objElementNode)
            : base(objElementNode, "Field '{0}' of type '{1}' is typed as '{2}' which inherits System.MarshalByRefObject and cannot be serialized in session state.", objElementNode.Field.Name, objElementNode.Field.DeclaringType.FullName, objElementNode.Field.FieldType.FullName)
        {
        }

        public override string FixGroupingMessage
        {
            get { return "Fields which are typed as types that inherit System.MarshalByRefObject and cannot be serialized in session state."; }
        }

        public override bool IsFixable
        {
            get { return false; }
        }

        public override string FixMessage
        {
            get { return this.Message; }
        }
    }
}
