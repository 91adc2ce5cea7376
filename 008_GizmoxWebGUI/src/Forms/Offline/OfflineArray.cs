/*
 * Wraps a named array in an offline context; indexing and Add record expressions, assignments and
 * push calls on that context instead of holding elements.
 */
#region


#endregion

namespace Gizmox.WebGUI.Forms.Offline
{
	public class OfflineArray : OfflineVariable
	{
		internal OfflineArray(OfflineContext objContext, string strVariableName) :
			base(objContext, strVariableName)
		{
		}

		public OfflineArray()
		{
		}

		public OfflineValue Length
		{
			get { return this["length"]; }
		}

		public virtual OfflineVariable this[int intIndex]
		{
			// Reading builds element text such as "arr[3]" for Name "arr" and index 3.
			get { return Context.CreateVariable("objElement", new OfflineExpression(string.Format("{0}[{1}]", this.Name, intIndex.ToString()))); }
			set { Context.AddVariableAssignment(string.Format("{0}[{1}]", this.Name, intIndex.ToString()), value); }
		}

		public void Add(OfflineVariable objOfflineValue)
		{
			// A null argument is skipped, so no push is recorded.
			if (objOfflineValue != null)
			{
				this.Context.AddMethodInvocation(this.Name, "push", objOfflineValue);
			}
		}
	}
}
