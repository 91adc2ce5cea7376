using System;
using Gizmox.WebGUI.Server.Compiler.Resources;
using Gizmox.WebGUI.Server.Compiler.Scopes;

namespace Gizmox.WebGUI.Server.Compiler.Collectors
{
	//! <summary>
	//! Summary description for ScriptCollector.
	//! </summary>
	//! <remarks>
	//! Defines a specific collector instance that for Script resources
	//! </remarks>
	internal class ScriptCollector : ResourceCollector
	{
		//!-----------------------------------------
		//! Constructor(s)
		//!-----------------------------------------

		/// <summary>
		/// Initializes a new instance of ScriptCollector class.	
		/// </summary>
		internal ScriptCollector(GlobalScope objGlobalScope, string strCollectorName) : 
			base(objGlobalScope, strCollectorName)
		{
		}


		//!-----------------------------------------
		//! Protected Propert(y/ies)
		//!-----------------------------------------
				
		/// <summary>
		/// Gets the resource type handled by this collector.
		/// </summary>
		protected override Type ResourceType
		{
			get
			{
				return typeof(ScriptResource);
			}
		}

		/// <summary>
		/// This class iplements an inner collector that it propose is to redirect scopes to script 
		/// collector.
		/// </summary>
		internal class GenericCollector : IResourceCollector
		{
			/// <summary>
			/// Holds the global scope
			/// </summary>
			private GlobalScope _objGlobalScope;

			/// <summary>
			/// Initializes a new instance of GenericCollector class.	
			/// </summary>
			internal GenericCollector(GlobalScope objGlobalScope)
			{
				//Set default value(s)
				this._objGlobalScope = objGlobalScope;
			}

			/// <summary>
			/// Adds the scope resource to the script collector named after the resource.
			/// </summary>
			/// <param name="objScopeResource"></param>
			public bool AddResource(Resources.ScopeResource objScopeResource)
			{
				//Due to unclear structure in scripts we asume that output will go into default collector
				string strCollectorName = objScopeResource.ResourceName;
			
				// The collector is picked by resource name, so resources with the same name share
				// one script collector.
				ScriptCollector objCollector = _objGlobalScope.CreateScriptCollector(strCollectorName);
				objCollector.AddResource(objScopeResource);
				// This always returns true, so GeneralCollector counts any script resource routed
				// here as added.
				return true;
			}
		}
		
	}
}
