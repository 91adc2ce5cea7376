using Gizmox.WebGUI.Server.Compiler.Resources;

namespace Gizmox.WebGUI.Server.Compiler.Collectors
{
	/// <summary>
	/// This interface defines the staructure that obeys the strategy of the 
	/// collector findalbe. 
	/// </summary>
	interface IResourceCollector
	{
		/// <summary>
		/// Copy resource to the collector
		/// </summary>
		/// <param name="objScopeResource"></param>
		bool AddResource(ScopeResource objScopeResource);

	}
}
