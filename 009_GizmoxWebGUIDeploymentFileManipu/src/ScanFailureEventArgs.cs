/*
 * Carries the name and exception of a directory or file that failed during extraction, plus a
 * ContinueRunning flag a handler can clear to stop the run.
 */
using System;

namespace Gizmox.WebGUI.Deployment.FileManipulation
{
	public delegate void DirectoryFailureDelegate(object sender, ScanFailureEventArgs e);

	public delegate void FileFailureDelegate(object sender, ScanFailureEventArgs e);

	public class ScanFailureEventArgs
	{
		protected Exception mobjException = null;

		protected string mstrName = string.Empty;

		/// <summary>
		/// Defaults to true, so extraction goes on unless a handler sets it to false.
		/// </summary>
		protected bool mblnContinueRunning = true;

		public ScanFailureEventArgs(string name, Exception e)
		{
			mobjException = e;

			mstrName = name;			
		}

		public bool ContinueRunning
		{
			get
			{
				return mblnContinueRunning;
			}
			set
			{
				mblnContinueRunning = value;
			}
		}

		public Exception Exception
		{
			get
			{
				return mobjException;
			}
		}

		public string Name
		{
			get
			{
				return mstrName;
			}
		}
	}
}
