using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using EnvDTE;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	/// <summary>
	/// A node for one CLR type. The code model lookup, the project item and the three folders are
	/// each resolved on first use and then cached.
	/// </summary>
	public class TypeNode : ElementNode
	{
		private readonly Type mobjType;
		private CodeType mobjCodeType = null;
		private ProjectItem mobjCodeProjectItem = null;
		private BaseTypesFolderNode mobjBaseTypesFolderNode = null;
		private DerivedTypesFolderNode mobjDerivedTypesFolderNode = null;
		private NestedTypesFolderNode mobjNestedTypesFolderNode = null;


		/// <summary>
		/// Initializes a new instance of the <see cref="TypeNode"/> class.
		/// </summary>
		/// <param name="objParent">The obj parent.</param>
		/// <param name="objType">Type of the obj.</param>
		public TypeNode(ElementNode objParent, Type objType)
			: base(objParent, objType.Name) {
			this.mobjType = objType;
		}


		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <value>The icon.</value>
		public override string Icon {
			get {
				if (IsLocked) {
					return "LockedType";
				} else {
					return "Type";
				}
			}
		}


		/// <summary>
		/// Gets the type of the VSI element.
		/// </summary>
		/// <value>The type of the VSI element.</value>
		public override CodeType CodeType {
			get {
				// A failed lookup leaves the cache null, so the search runs again on every access.
				if (mobjCodeType == null) {
					Project objProject = this.CodeProject;
					if (objProject != null) {
						if (mobjCodeType == null) {
							CodeModel objCodeModel = objProject.CodeModel;
							if (objCodeModel != null) {
								// Nested types use '+' in FullName: "Ns.Outer+Inner" finds Outer
								// in the code model, then walks its children by simple name to
								// reach Inner.
								string[] arrNameParts = this.mobjType.FullName.Split('+');
								if (arrNameParts.Length > 0) {
									mobjCodeType = objCodeModel.CodeTypeFromFullName(arrNameParts[0]);
								}
	
								if (mobjCodeType != null) {
									if (arrNameParts.Length > 1) {
										for (int intIndex = 1; arrNameParts.Length > intIndex; intIndex++) {
											CodeType objFoundCodeType = null;
											foreach (CodeElement objCodeChild in mobjCodeType.Children) {
												CodeType objCodeTypeChild = objCodeChild as CodeType;
												if (objCodeTypeChild != null) {
													if (objCodeTypeChild.Name == arrNameParts[intIndex]) {
														objFoundCodeType = objCodeTypeChild;
														break;
													}
												}
											}
											// If no child matches, the result is null.
											mobjCodeType = objFoundCodeType;
											if (mobjCodeType == null) {
												break;
											}
										}
									}
								}
							}
						}
					}
				}
				return mobjCodeType;
			}
		}


		/// <summary>
		/// Gets the type of the code project item
		/// </summary>
		/// <value>The type of the VSI element project item.</value>
		public override ProjectItem CodeProjectItem {
			get {
				if (mobjCodeProjectItem == null) {
					CodeType objCodeType = this.CodeType;
					if (objCodeType != null) {
						mobjCodeProjectItem = objCodeType.ProjectItem;
					}
				}
				return this.mobjCodeProjectItem;
			}
		}


		/// <summary>
		/// Gets the type.
		/// </summary>
		/// <value>The type.</value>
		public override Type Type {
			get { return this.mobjType; }
		}


		/// <summary>
		/// Gets the type element node.
		/// </summary>
		/// <value>The type element node.</value>
		public override TypeNode TypeElementNode {
			get { return this; }
		}


		/// <summary>
		/// Gets the name of the type.
		/// </summary>
		/// <value>The name of the type.</value>
		public override string TypeName {
			get { return this.mobjType.FullName; }
		}

		/// <summary>
		/// Marks the serializable.
		/// </summary>
		public override bool MarkSerializable() {
			CodeType objCodeType = CodeType;
			if (objCodeType != null) {
				if (!IsSerializableCode(objCodeType.Attributes)) {
					// Uses the short attribute name only when the file has a System using, so the
					// added attribute compiles either way.
					if (HasUsing(objCodeType.ProjectItem.FileCodeModel, "System")) {
						objCodeType.AddAttribute("Serializable", "", null);
					} else {
						objCodeType.AddAttribute("System.Serializable", "", null);
					}
				}
				// True means a code element was found, whether or not the attribute was already
				// there.
				return true;
			} else
				return false;
		}


		/// <summary>
		/// Moves the text selection to the type's code.
		/// </summary>
		/// <param name="objTextSelection">The obj text selection.</param>
		public override void ShowCode(TextSelection objTextSelection) {
			if (objTextSelection != null) {
				CodeType objCodeType = this.CodeType;
				if (objCodeType != null) {
					objTextSelection.MoveToAbsoluteOffset(objCodeType.StartPoint.AbsoluteCharOffset, false);
				}
			}
		}

		/// <summary>
		/// Gets the base type node.
		/// </summary>
		/// <value>The base type node.</value>
		public BaseTypesFolderNode BaseTypesFolderNode {
			get {
				if (mobjBaseTypesFolderNode == null) {
					mobjBaseTypesFolderNode = new BaseTypesFolderNode(this, this.mobjType);
				}
				return mobjBaseTypesFolderNode;
			}
		}


		/// <summary>
		/// Gets the derived type node.
		/// </summary>
		/// <value>The derived type node.</value>
		public DerivedTypesFolderNode DerivedTypesFolderNode {
			get {
				if (mobjDerivedTypesFolderNode == null) {
					mobjDerivedTypesFolderNode = new DerivedTypesFolderNode(this, this.mobjType);
				}
				return mobjDerivedTypesFolderNode;
			}
		}

		/// <summary>
		/// Gets the nested types node.
		/// </summary>
		/// <value>The nested types node.</value>
		public NestedTypesFolderNode NestedTypesFolderNode {
			get {
				if (mobjNestedTypesFolderNode == null) {
					mobjNestedTypesFolderNode = new NestedTypesFolderNode(this, this.mobjType);
				}
				return mobjNestedTypesFolderNode;
			}
		}

		/// <summary>
		/// Creates the nodes.
		/// </summary>
		/// <returns></returns>
		internal override List<ElementNode> CreateNodes() {
			List<ElementNode> objNodes = new List<ElementNode>();

			if (this.mobjType != null) {
				objNodes.Add(BaseTypesFolderNode);
				objNodes.Add(DerivedTypesFolderNode);
				objNodes.Add(NestedTypesFolderNode);

				//Cannot resort inside secure objects
				if (!IsSealedType(this.mobjType)) {
					FieldInfo[] arrFields = this.mobjType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					foreach (FieldInfo objField in arrFields) {
						objNodes.Add(new FieldNode(this, objField));
					}
				}
			}

			return objNodes;
		}

		/// <summary>
		/// Determines whether [is sealed type] [the specified obj type].
		/// </summary>
		/// <param name="objType">Type of the obj.</param>
		/// <returns>
		/// 	<c>true</c> if [is sealed type] [the specified obj type]; otherwise, <c>false</c>.
		/// </returns>
		private bool IsSealedType(Type objType) {
			bool blnResult = false;
			blnResult |= objType == typeof(System.Object);
			blnResult |= objType == typeof(System.MarshalByRefObject);
			blnResult |= typeof(ISerializable).IsAssignableFrom(objType);
			// Matched by name, because this assembly does not reference that framework type.
			blnResult |= objType.FullName == "Gizmox.WebGUI.Forms.SerializableObject";
			return blnResult;
		}

		/// <summary>
		/// Gets the node visibility.
		/// </summary>
		/// <returns></returns>
		internal override ElementNodeVisibility GetNodeVisibility() {
			return ElementNodeVisibility.TypeTreeOnly;
		}


		/// <summary>
		/// Gets a value indicating whether [check exceptions].
		/// </summary>
		/// <value><c>true</c> if [check exceptions]; otherwise, <c>false</c>.</value>
		internal override bool CheckExceptions {
			get {
				return true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether [check exceptions for parent].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [check exceptions for parent]; otherwise, <c>false</c>.
		/// </value>
		internal override bool CheckExceptionsForParent {
			get {
				return true;
			}
		}

		/// <summary>
		/// Loads the local exceptions.
		/// </summary>
		/// <param name="objRecords">The obj records.</param>
		internal override void LoadLocalExceptions(List<ElementRecord> objRecords) {
			// Only classes and structs are checked; interfaces produce no record.
			if (this.mobjType.IsClass || this.mobjType.IsValueType) {
				if (!this.mobjType.IsSerializable) {
					objRecords.Add(new NonSerializableTypeErrorRecord(this));
				} else {
					// A serializable type that derives from MarshalByRefObject is still reported,
					// but MarshalByRefObject itself is exempt.
					if (typeof(MarshalByRefObject).IsAssignableFrom(this.mobjType) && this.mobjType != typeof(MarshalByRefObject)) {
						objRecords.Add(new MarshalByRefObjectTypeErrorRecord(this));
					}
				}
			}
		}


		/// <summary>
		/// Gets the exceptions.
		/// </summary>
		public override ElementRecord[] Exceptions {
			get {
				return base.Exceptions;
			}
		}

		/// <summary>
		/// Loads the child exceptions.
		/// </summary>
		/// <param name="objRecords">The obj records.</param>
		internal override void LoadChildExceptions(List<ElementRecord> objRecords, ElementNodeTracker objTracker) {
			// ISerializable types take over their own serialization, so child fields raise no
			// exceptions for them.
			if (!typeof(ISerializable).IsAssignableFrom(this.mobjType)) {
				base.LoadChildExceptions(objRecords, objTracker);
			}
		}

		/// <summary>
		/// Gets the type of the element.
		/// </summary>
		/// <value>The type of the element.</value>
		public override ElementType ElementType {
			get { return ElementType.Type; }
		}


		/// <summary>
		/// Tries the type of the get node.
		/// </summary>
		/// <param name="objElementNode">The obj element node.</param>
		/// <returns></returns>
		internal static TypeNode TryGetTypeNode(ElementNode objElementNode) {
			// Follows reference nodes recursively until a TypeNode or a non-reference node is
			// reached; the result is null if none is found.
			TypeNode objResult = objElementNode as TypeNode;
			if (objResult == null) {
				ReferenceNode objReferenceNode = objElementNode as ReferenceNode;
				if (objReferenceNode != null) {
					objResult = TryGetTypeNode(objReferenceNode.ReferencedNode);
				}
			}
			return objResult;
		}


		/// <summary>
		/// Determines whether [has derived types] [the specified BLN show non valid only].
		/// </summary>
		/// <param name="blnNonValidOnly">if set to <c>true</c> [BLN non valid only].</param>
		/// <returns>
		/// 	<c>true</c> if [has derived types] [the specified BLN show non valid only]; otherwise, <c>false</c>.
		/// </returns>
		internal bool HasDerivedTypes(bool blnNonValidOnly) {
			foreach (ElementNode objDerivedTypeNode in this.DerivedTypesFolderNode.Nodes) {
				TypeNode objTypeNode = TypeNode.TryGetTypeNode(objDerivedTypeNode);
				if (objTypeNode != null) {
					//Skip valid types
					if (!blnNonValidOnly || objTypeNode.State != ElementState.Valid) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the derived types count.
		/// </summary>
		/// <value>The derived types count.</value>
		internal int DerivedTypesCount {
			get {
				int intResult = 0;
				// Counts every resolvable derived type, valid or not.
				foreach (ElementNode objDerivedTypeNode in this.DerivedTypesFolderNode.Nodes) {
					TypeNode objTypeNode = TypeNode.TryGetTypeNode(objDerivedTypeNode);
					if (objTypeNode != null) {
						intResult++;
					}
				}
				return intResult;
			}
		}

		/// <summary>
		/// Determines whether [has base types] [the specified obj node].
		/// </summary>
		/// <param name="objNode">The obj node.</param>
		/// <returns>
		/// 	<c>true</c> if [has base types] [the specified obj node]; otherwise, <c>false</c>.
		/// </returns>
		internal bool HasBaseTypes(bool blnNonValidOnly) {
			foreach (ElementNode objBaseTypeNode in this.BaseTypesFolderNode.Nodes) {
				TypeNode objTypeNode = TypeNode.TryGetTypeNode(objBaseTypeNode);
				if (objTypeNode != null) {
					//Skip valid types
					if (!blnNonValidOnly || objTypeNode.State != ElementState.Valid) {
						return true;
					}
				}
			}
			return false;
		}
	}
}
