using System;

using Gizmox.WebGUI.Server.Compiler.References;
using Gizmox.WebGUI.Server.Compiler.Locators;
using Gizmox.WebGUI.Server.Compiler.Collections;

namespace Gizmox.WebGUI.Server.Compiler.Definitions
{
	/// <summary>
	/// Defines a single definition entity, this class is the base for any inheritance class that contains definitions
	/// objects.
	/// </summary>
	internal abstract class EntityDefinition : IReferencesContainer, ILocatorContainer
	{

		#region Fields

		private Locator m_objLocator;			//Holding the locaiton of the definition
		private string m_strName = "";			//The scope description name that tags the collection
		private string m_strAddress;			//The scope description address (only for readability and not for inner coding)
		private string m_strType = "";			//The scope description type name
		private Scope m_objScope;				//The scope object holding this scope description
		private bool m_blnIsGlobal;				//True is the current definition should be used globally across all resources.

		#endregion

		#region Constructors

		/// <summary>
		/// Instantiates the definition object
		/// </summary>
		internal EntityDefinition(Scope objScope, Locator objLocator, string strName, string strType)
		{
			this.m_strName = strName;
			// The address starts equal to the name and may later change through SetAddress, while
			// the name is fixed for the definition's life.
			this.m_strAddress = strName;
			this.m_strType = strType;
			this.m_objLocator = objLocator;
			this.m_objScope = objScope;
		}

		/// <summary>
		/// Instantiates the definition object
		/// </summary>
		internal EntityDefinition(Scope objScope, Locator objLocator, string strName, string strType, bool blnIsGlobal)
		{
			this.m_strName = strName;
			this.m_strAddress = strName;
			this.m_strType = strType;
			this.m_objLocator = objLocator;
			this.m_objScope = objScope;
			this.m_blnIsGlobal = blnIsGlobal;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Addresses the scope description name
		/// </summary>
		public string Name
		{
			get
			{
				return m_strName;
			}
		}

		/// <summary>
		/// Identifies the definition as global (used to avoid namespace conflicts)
		/// </summary>
		internal virtual bool IsGlobal
		{
			get
			{
				return m_blnIsGlobal;
			}
		}

		/// <summary>
		/// Allows for ScopeResource to rename the definition in case of address change
		/// </summary>
		internal virtual void SetAddress(string strAddress)
		{
			m_strAddress = strAddress;
		}

		/// <summary>
		/// The scope description address (only for readability and not for inner coding)
		/// </summary>
		public string Address
		{
			get
			{
				return m_strAddress;
			}
		}

		/// <summary>
		/// Addresses the scope object holding this scope description
		/// </summary>
		public Scope Scope
		{
			get
			{
				return m_objScope;
			}
		}

		/// <summary>
		/// Address the scope description type name
		/// </summary>
		public string Type
		{
			get
			{
				return m_strType;
			}
		}

		/// <summary>
		/// Provides references for all relevant resources referencing this description in scripts
		/// </summary>
		public EntityReferenceCollection References
		{
			get
			{
				// Throws if the scope is null or has no global scope, since both are dereferenced
				// without a check.
				return this.Scope.Global.GetDefinitionReferences(this.Scope.Container, this);
			}
		}

		/// <summary>
		/// The name of the resource holding the definition scope
		/// </summary>
		public string Resource
		{
			get
			{
				// Returns an empty string rather than null when the definition has no scope or no
				// resource is found up the chain.
				if (m_objScope == null)
				{
					return "";
				}
				if (m_objScope.ParentResource == null)
				{
					return "";
				}
				return m_objScope.ParentResource.Name;
			}
		}

		/// <summary>
		/// The defintiion locator
		/// </summary>
		public Locator Locator
		{
			get
			{
				return m_objLocator;
			}
		}

		#endregion

	}
}
