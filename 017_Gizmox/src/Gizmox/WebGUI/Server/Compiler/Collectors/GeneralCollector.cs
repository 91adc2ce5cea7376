using System;
using System.Collections;
using Gizmox.WebGUI.Server.Compiler.Resources;
using Gizmox.WebGUI.Server.Compiler.Scopes;
using Gizmox.WebGUI.Server.Compiler.Collections;

namespace Gizmox.WebGUI.Server.Compiler.Collectors
{
	/// <summary>
	/// Summary description for GeneralCollector.
	/// </summary>
	internal class GeneralCollector : CompilerCollection, IResourceCollector
	{
		 
		//Collection of concrete collectors
		ArrayList	_alCollectors;

		/// <summary>
		/// Initializes a new instance of GeneralCollector class.	
		/// </summary>
		public GeneralCollector()
		{
			//Set default value(s)
			_alCollectors = new ArrayList();
		}

		/// <summary>
		/// Gets the list collection
		/// </summary>
		protected override ArrayList List
		{
			get
			{
				return _alCollectors;
			}
		}

		/// <summary>
		/// Checks for duplication adds concrete collector to the collector.
		/// </summary>
		/// <param name="objCollector"></param>
		public virtual void AddCollector(IResourceCollector objCollector)
		{
			// Duplicates are rejected by ArrayList.Contains, which uses Equals, so the same
			// collector instance is never registered twice.
			if (!this.List.Contains(objCollector))
			{
				
				//Add component
				this.List.Add(objCollector);
			}
		}

		/// <summary>
		/// This method checks if there is a concrete collector that match the requested ScopeResource type
		/// and if so adds the scoperesource to it inside the collection.
		/// </summary>
		/// <param name="objScopeResource">Scope resource.</param>
		/// <returns>True if scope resource has been added.</returns>
		public virtual bool AddResource(ScopeResource objScopeResource)
		{
			// A resource may go to several collectors; the result is true if at least one accepted
			// it and false when none matched or the list is empty.
			bool blnAdded = false;

			//Itearte through all collectors
			foreach (IResourceCollector objCollector in this)
			{
				//Check that the resource scope type equals
				//to the collector scope
				if (objScopeResource.IsValiedCollectorType(objCollector.GetType()))
				{
					// Every matching collector receives the resource, not just the first one
					// found.
					objCollector.AddResource(objScopeResource);
					blnAdded = true;
				} 
			}
			return blnAdded;
		}
		
	}
}
