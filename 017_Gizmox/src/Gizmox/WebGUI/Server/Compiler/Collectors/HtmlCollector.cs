using System;

using Gizmox.WebGUI.Server.Compiler.Resources;

namespace Gizmox.WebGUI.Server.Compiler.Collectors
{
	/// <summary>
	/// This is the main Class that holds the html collect
	/// </summary>
	class HtmlCollector : ResourceCollector
	{
		#region Ctor

		/// <summary>
		/// Creates a new HtmlCollector
		/// </summary>
		internal HtmlCollector(GlobalScope objGlobalScope, string strCollectorName):
			base(objGlobalScope, strCollectorName)
		{
		}

		#endregion Ctor

		#region Properties

		/// <summary>
		/// Gets the collector type
		/// </summary>
		override protected Type ResourceType
		{
			get
			{
				// Resources placed in this collector must be HtmlResource instances.
				return typeof(HtmlResource);
			}
		}

		/// <summary>
		/// Gets if the collector suppose to hold more then one collecotr
		/// </summary>
		override protected bool IsSingleResourceCollector
		{
			get
			{
				// Each HtmlCollector holds a single resource, so GenericCollector creates one
				// collector per resource name.
				return true;
			}
		}

		#endregion Properties
		
		#region Classes

		/// <summary>
		/// This is the main Class that holds the html collect generic
		/// </summary>
		internal class GenericCollector : IResourceCollector
		{
            // local member variables
			private GlobalScope mobjGlobalScope;

			/// <summary>
			/// Creates a new GenericCollector
			/// </summary>
			internal GenericCollector(GlobalScope objGlobalScope)
			{
				// The global scope is kept so that AddResource can create collectors on demand.
				mobjGlobalScope = objGlobalScope;
			}

			/// <summary>
			/// Copy resource to the collector
			/// </summary>
			/// <param name="objScopeResource"></param>
			public bool AddResource(ScopeResource objScopeResource)
			{
				// The resource name decides which HtmlCollector the global scope hands back.
				string strResourceName = objScopeResource.ResourceName;
				// Get current html collector
                HtmlCollector objHtmlCollector = mobjGlobalScope.CreateHtmlCollector(strResourceName);
				objHtmlCollector.AddResource(objScopeResource);
                // Always reports success; a failure inside the named collector is not reflected in
                // the return value.
                return true;
			}
        }
		#endregion Classes
	}
}
