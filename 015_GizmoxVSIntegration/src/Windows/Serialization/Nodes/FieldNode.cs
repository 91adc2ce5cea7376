/*
 * Represents one reflected field as a node in a serialization tree, pairing its FieldInfo with the
 * matching source variable in the Visual Studio code model. The source variable and the field
 * type's reference node are looked up on first use and cached; a failed lookup is tried again on
 * the next access. CreateNodes expands serialized fields of non-simple types into references to
 * their type's derived-type and base-type folders and to that type's own field nodes.
 * LoadLocalExceptions and LoadChildExceptions add diagnostic records for the field and then for
 * its type, while MarkSerializable and MarkNonSerialized edit the source through the code model.
 */
using System;
using System.Collections.Generic;

using EnvDTE;
using EnvDTE80;

using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using VSLangProj;

using System.Reflection;
using System.ComponentModel;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
    public class FieldNode : ElementNode
    {
        private FieldInfo mobjField = null;
        /// <summary>
        /// The field's type with one array level removed: for Foo[] it holds Foo, for int[][] it
        /// holds int[]. The simple-type, class and diagnostic checks all use this value.
        /// </summary>
        private Type mobjFieldType = null;

        /// <summary>
        /// This cache and mobjCodeField are filled on the first successful lookup; while a lookup
        /// fails they stay null and the lookup runs again.
        /// </summary>
        private ReferenceNode mobjFieldTypeNode = null;

        private CodeVariable mobjCodeField = null;

        /// <summary>
        /// The base node gets the field name and the declared type's full name, e.g. "mobjItems :
        /// System.String[]" for a string array field.
        /// </summary>
        public FieldNode(ElementNode objParent, FieldInfo objField)
            : base(objParent, String.Format("{0} : {1}", objField.Name,objField.FieldType.FullName))
        {
            mobjField = objField;
            mobjFieldType = mobjField.FieldType;
            if (mobjFieldType.IsArray == true)
            {
                mobjFieldType = mobjFieldType.GetElementType();
            }
        }

        public String TypeName
        {
            get
            {
                // ReflectedType is the type the FieldInfo was obtained from, which for an
                // inherited field can be a subclass of the declaring type.
                return mobjField.ReflectedType.FullName;
            }
        }

        public override CodeVariable CodeField
        {
            get
            {
                // Matching is by name only; the first pass scans the members of the code type
                // itself.
                if (mobjCodeField == null)
                {
                    CodeType objCodeType = this.CodeType;
                    if (objCodeType != null)
                    {
                        foreach (CodeElement objCodeMember in objCodeType.Members)
                        {
                            if (objCodeMember.Kind == vsCMElement.vsCMElementVariable)
                            {
                                CodeVariable objCodeField = objCodeMember as CodeVariable;
                                if (objCodeField != null)
                                {
                                    if (objCodeField.Name == this.mobjField.Name)
                                    {
                                        this.mobjCodeField = objCodeField;
                                        break;
                                    }
                                }
                            }
                        }

                        // When the field is not among the code type's members, the children of
                        // each partial class declaration of a CodeClass2 are searched; the break
                        // ends only the scan of the current partial class.
                        if (mobjCodeField == null)
                        {
                            CodeClass2 objCodeClass = objCodeType as CodeClass2;
                            if (objCodeClass != null)
                            {
                                foreach (CodeElement objCodePartialClass in objCodeClass.PartialClasses)
                                {
                                    foreach (CodeElement objCodeMember in objCodePartialClass.Children)
                                    {
                                        if (objCodeMember.Kind == vsCMElement.vsCMElementVariable)
                                        {
                                            CodeVariable objCodeField = objCodeMember as CodeVariable;
                                            if (objCodeField != null)
                                            {
                                                if (objCodeField.Name == this.mobjField.Name)
                                                {
                                                    this.mobjCodeField = objCodeField;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Null when no code type is available or when no source variable carries this
                // field's name.
                return mobjCodeField;
            }
        }

        public String FieldTypeName
        {
            get
            {
                // Unlike mobjFieldType, this keeps array types, so a Foo[] field reports Foo[].
                return mobjField.FieldType.FullName;
            }
        }

        public FieldInfo Field
        {
            get
            {
                return mobjField;
            }
        }

        internal override ElementNodeVisibility GetNodeVisibility()
        {
            return ElementNodeVisibility.MemberTreeOnly;
        }

        /// <summary>
        /// Returns true whenever a source variable exists, whether or not the field's type node
        /// could be found and marked; false only when the field has no source variable.
        /// </summary>
        public override bool MarkSerializable()
        {
            CodeVariable objCodeVariable = this.CodeField;
            if (objCodeVariable != null)
            {
                if (IsSerializableCode(objCodeVariable.Attributes) == false)
                {
                    // The serializable attribute is only valid on types, so the field's type is
                    // marked through its type node when that node is found.
                    ReferenceNode objFieldTypeRef = this.FieldTypeNode;
                    if (objFieldTypeRef != null)
                    {
                        TypeNode objFieldTypeNode = objFieldTypeRef.ReferencedNode as TypeNode;
                        if (objFieldTypeNode != null)
                        {
                            objFieldTypeNode.MarkSerializable();
                        }
                    }
                }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// No duplicate attribute is added, and the name form depends on whether "using System"
        /// is present.
        /// </summary>
        public override bool MarkNonSerialized()
        {
            // As in MarkSerializable, true means a source variable was found, including when the
            // attribute was already present.
            CodeVariable objCodeVariable = this.CodeField;
            if (objCodeVariable != null)
            {
                if (IsNonSerializedCode(objCodeVariable.Attributes) == false)
                {
                    if (this.HasUsing(objCodeVariable.ProjectItem.FileCodeModel, "System") == true)
                    {
                        objCodeVariable.AddAttribute("NonSerialized", "", null);
                    }
                    else
                    {
                        objCodeVariable.AddAttribute("System.NonSerialized", "", null);
                    }
                }
                return true;
            }
            else return false;
        }

        public override void ShowCode(EnvDTE.TextSelection objTextSelection)
        {
            if (objTextSelection != null)
            {
                CodeVariable objCodeVariable = this.CodeField;
                if (objCodeVariable != null)
                {
                    // The caret moves to the start of the field declaration without extending the
                    // selection.
                    objTextSelection.MoveToAbsoluteOffset(objCodeVariable.StartPoint.AbsoluteCharOffset, false);
                }
            }
        }

        public override void ShowCode()
        {
            CodeVariable objCodeVariable = this.CodeField;
            if (objCodeVariable != null)
            {
                // Hands the field's project item to the inherited overload.
                this.ShowCode(objCodeVariable.ProjectItem);
            }
        }

        public override string Icon
        {
            get
            {
                if (this.IsLocked == true)
                {
                    return "LockedField";
                }
                else
                {
                    return "Field";
                }
            }
        }

        #region CreateCodeNodes
        /// <summary>
        /// Children exist only for serialized fields of non-simple types; string, Int32, enum or
        /// EventHandler fields, and fields marked NonSerialized, get an empty list.
        /// </summary>
        internal override List<ElementNode> CreateNodes()
        {
            List<ElementNode> objNodes = new List<ElementNode>();

            if (mobjFieldType != null)
            {
                if (this.IsNotSerialized == false)
                {
                    if (this.IsSimpleType(mobjFieldType) == false)
                    {
                        // The list order is the derived-types folder, then the base-types folder,
                        // then the field references.
                        DerivedTypesFolderNode objDerivedTypesFolderNode = this.FieldTypeDerivedTypesNode;
                        if (objDerivedTypesFolderNode != null)
                        {
                            objNodes.Add(new ReferenceNode(this, objDerivedTypesFolderNode));
                        }

                        BaseTypesFolderNode objBaseTypesFolderNode = this.FieldBaseTypesFolderNode;
                        if (objBaseTypesFolderNode != null)
                        {
                            objNodes.Add(new ReferenceNode(this, objBaseTypesFolderNode));
                        }

                        // IsClass is tested on the element type, while the reference node comes
                        // from the declared type, so for a Foo[] field the test is on Foo. A
                        // struct field such as DateTime gets at most the two folder references.
                        // For a class, each FieldNode child of the type's reference node is
                        // wrapped in a new ReferenceNode owned by this node.
                        if (mobjFieldType.IsClass == true)
                        {
                            ReferenceNode objReferenceNode = this.FieldTypeNode;
                            if (objReferenceNode != null)
                            {
                                foreach (ElementNode objNode in objReferenceNode.Nodes)
                                {
                                    FieldNode objFieldNode = objNode as FieldNode;
                                    if (objFieldNode != null)
                                    {
                                        objNodes.Add(new ReferenceNode(this, objFieldNode));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return objNodes;
        }
        #endregion

        public ReferenceNode FieldTypeNode
        {
            get
            {
                // Resolved through the solution node from the declared field type, array included;
                // when Solution is null nothing is cached and the lookup repeats on the next
                // access.
                if (mobjFieldTypeNode == null)
                {
                    SolutionNode objSolutionNode = this.Solution;
                    if (objSolutionNode != null)
                    {
                        mobjFieldTypeNode = objSolutionNode.GetTypeReference(this, this.mobjField.FieldType);
                    }
                }
                return mobjFieldTypeNode;
            }
        }

        public DerivedTypesFolderNode FieldTypeDerivedTypesNode
        {
            get
            {
                // Each folder accessor returns null when the type reference is missing or does not
                // point at a TypeNode.
                ReferenceNode objFieldTypeRef = this.FieldTypeNode;
                if (objFieldTypeRef != null)
                {
                    TypeNode objFieldTypeNode = objFieldTypeRef.ReferencedNode as TypeNode;
                    if (objFieldTypeNode != null)
                    {
                        return objFieldTypeNode.DerivedTypesFolderNode;
                    }
                }
                return null;
            }
        }

        public BaseTypesFolderNode FieldBaseTypesFolderNode
        {
            get
            {
                ReferenceNode objFieldTypeRef = this.FieldTypeNode;
                if (objFieldTypeRef != null)
                {
                    TypeNode objFieldTypeNode = objFieldTypeRef.ReferencedNode as TypeNode;
                    if (objFieldTypeNode != null)
                    {
                        return objFieldTypeNode.BaseTypesFolderNode;
                    }
                }
                return null;
            }
        }

        public NestedTypesFolderNode FieldNestedTypesFolderNode
        {
            get
            {
                ReferenceNode objFieldTypeRef = this.FieldTypeNode;
                if (objFieldTypeRef != null)
                {
                    TypeNode objFieldTypeNode = objFieldTypeRef.ReferencedNode as TypeNode;
                    if (objFieldTypeNode != null)
                    {
                        return objFieldTypeNode.NestedTypesFolderNode;
                    }
                }
                return null;
            }
        }

        public override ElementType ElementType
        {
            get { return ElementType.Field; }
        }

        private bool IsSimpleType(Type objType)
        {
            // Enums, exact Object, Delegate, String, Int32, Int64, Boolean and Int16, and types
            // assignable to EventHandler count as simple. Other primitives such as Double or Byte,
            // and custom delegate types, do not: a Double gives false.
            bool blnResult = false;

            if (objType.IsEnum == true)
            {
                blnResult = true;
            }
            else if (objType == typeof(Object))
            {
                blnResult = true;
            }
            else if (objType == typeof(Delegate))
            {
                blnResult = true;
            }
            else if (objType == typeof(String))
            {
                blnResult = true;
            }
            else if (objType == typeof(Int32))
            {
                blnResult = true;
            }
            else if (objType == typeof(Int64))
            {
                blnResult = true;
            }
            else if (objType == typeof(Boolean))
            {
                blnResult = true;
            }
            else if (objType == typeof(Int16))
            {
                blnResult = true;
            }
            else if (typeof(EventHandler).IsAssignableFrom(objType) == true)
            {
                blnResult = true;
            }

            return blnResult;
        }

        private bool IsSkipableType(Type objType)
        {
            // Only enums are skipped; LoadLocalExceptions applies this to the declaring type, so
            // fields declared inside an enum, such as its constants, raise no records.
            if (objType.IsEnum == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Exceptions
        internal override ElementState GetState()
        {
            ElementState enmState = base.GetState();

            return enmState;
        }

        internal override bool CheckExceptions
        {
            get
            {
                return true;
            }
        }

        internal override bool CheckExceptionsForParent
        {
            get
            {
                return true;
            }
        }

        internal override void LoadChildExceptions(List<ElementRecord> objRecords, ElementNodeTracker objTracker)
        {
            // Fields marked NonSerialized contribute no child records; otherwise the field type's
            // reference node loads its own records unless objTracker.IsDone reports that node.
            if (this.IsNotSerialized == false)
            {
                ReferenceNode objReferenceNode = this.FieldTypeNode;
                if (objReferenceNode != null)
                {
                    if (objTracker.IsDone(objReferenceNode) == false)
                    {
                        objReferenceNode.LoadExceptions(objRecords, objTracker);
                    }
                }
            }
        }

        private bool IsNotSerialized
        {
            get
            {
                return this.mobjField.IsNotSerialized;
            }
        }

        internal override void LoadLocalExceptions(List<ElementRecord> objRecords)
        {
            // The checks use mobjFieldType, so a Foo[] field is judged by Foo. A NonSerialized
            // field, or a field whose declaring type is an enum, produces no records.
            if (this.IsNotSerialized == false)
            {
                if (this.IsSkipableType(mobjField.DeclaringType) == false)
                {
                    // This record is added on top of any record from the checks below; e.g. a
                    // non-serializable EventArgs subclass yields this record plus a
                    // NonSerializableFieldErrorRecord.
                    if (typeof(EventArgs).IsAssignableFrom(mobjFieldType) == true)
                    {
                        objRecords.Add(new FieldEventArgsMessageRecord(this));
                    }

                    // IContainer and Object are matched exactly, so a field typed as a class that
                    // implements IContainer falls through to the general checks.
                    if (mobjFieldType == typeof(IContainer))
                    {
                        if (mobjField.IsNotSerialized == false)
                        {
                            objRecords.Add(new IContainerFieldErrorRecord(this));
                        }
                    }
                    else if (mobjFieldType == typeof(Object))
                    {
                        objRecords.Add(new ObjectFieldWarningRecord(this));
                    }
                    else
                    {
                        if (mobjField.IsNotSerialized == false)
                        {
                            // An interface-typed field gets only a warning; the serializable check
                            // below is never reached for it.
                            if (mobjFieldType.IsInterface == true)
                            {
                                objRecords.Add(new InterfaceFieldWarningRecord(this));
                            }
                            else
                            {
                                // A serializable type still raises an error when it derives from
                                // MarshalByRefObject; e.g. String is serializable and does not
                                // derive from it, so a string field adds nothing here.
                                if (mobjFieldType.IsSerializable == true)
                                {
                                    if (typeof(MarshalByRefObject).IsAssignableFrom(mobjFieldType) == true)
                                    {
                                        objRecords.Add(new MarshalByRefObjectFieldErrorRecord(this));
                                    }
                                }
                                else
                                {
                                    // Any type without the serializable flag, such as a plain
                                    // class not marked [Serializable], raises an error.
                                    objRecords.Add(new NonSerializableFieldErrorRecord(this));
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
