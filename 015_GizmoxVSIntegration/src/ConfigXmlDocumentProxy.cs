using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio.Shell.Design.Serialization;
using OLE = Microsoft.VisualStudio.TextManager.Interop;

using Microsoft.VisualStudio.Shell.Interop;
using IVsProject = Microsoft.VisualStudio.Shell.Interop.IVsProject;
using Project = EnvDTE.Project;
using Microsoft.VisualStudio;
using SystemThreading = System.Threading;
using TextManagerInterop = Microsoft.VisualStudio.TextManager.Interop;

namespace Gizmox.VSIntegration
{
	/// <summary>
	/// ConfigXmlDocumentProxy represents our ConfigXmlDocument.
	/// This class is used internally to create a WebGUI config Xml document.
	/// It's a singleton that will maintain a 1-1 relationship with a given config file
	/// This class shouldn't be instantiated directly. it's done by the project proxy class on demand.
	/// methods and properties are exposed via a singleton declaration.
	/// The singleton is a sigleton keeping 1-1 relationship by sources as compared by the source string. 
	/// The singleton implementation is not strctly necessary, but will help us bypass file duplication as to avoid conflictts.
	/// </summary>
	public class ConfigXmlDocumentProxy : XmlDocument, IVsDocumentLockHolder, IDisposable
    {
		#region Members

		private DocData mobjDocData = null;

		/// <summary>
		/// Both maps are keyed by the source string passed to CreateDocument. A disposed entry is
		/// set to null rather than removed, so the next CreateDocument builds a new instance.
		/// </summary>
		private static Dictionary<string, ConfigXmlDocumentProxy> mobjConfigs = null;
		private static Dictionary<string, int> mobjConfigsReferenceCount = null;
		private IVsProject mobjVsProject = null;
		private bool mblnDisposed = false;
		private bool mblnValid = false;
		private Exception mobjLastException = null;
		private string mstrSource = String.Empty;
		private string mstrProjectSource = String.Empty;
		#endregion
		#region Constructors

		/// <summary>
		/// Ininitalizes the config proxy class singleton.
		/// </summary>
		static ConfigXmlDocumentProxy()
		{
			mobjConfigs = new Dictionary<string, ConfigXmlDocumentProxy>();
			mobjConfigsReferenceCount = new Dictionary<string, int>();
		}
		#endregion
		#region Methods

		/// <summary>
		/// Loads a vwg config file into the config proxy empty object instance.
		/// </summary>
		/// <param name="objVsProject"></param>
		public void Load(IVsProject objVsProject)
        {
			
            
			//Set our VsProject
            mobjVsProject = objVsProject;

			//The config's source is the path retrieved via our current project.
			mstrSource = VWGHelperMethods.GetProjectConfigPath(mobjVsProject);

			//Load the file into the doc data
			Load();

		}

		/// <summary>
		/// Loads or reloads the xml file into the internal documentation representation.
		/// </summary>
		private void Load()
		{

			// Valid is set only after the text has parsed. A parse exception leaves the instance
			// invalid.
			mblnValid = false;

			//Ask for the file using vswebgui services
			mobjDocData = new DocData(VWGHelperMethods.GetServiceProvider(), mstrSource);

			//Load it.
			this.LoadDocumentContent();

			mblnValid = true;
			mobjLastException = null;
		}

		/// <summary>
		/// This method will load xml content to the main xml document for the
		/// loaded source of the config proxy instance.
		/// </summary>
		private void LoadDocumentContent()
		{
			//Use doc data to return a text reader instance.
			DocDataTextReader objConfigReader = new DocDataTextReader(mobjDocData);
			//Load the document.
			this.LoadXml(objConfigReader.ReadToEnd());
		}

		/// <summary>
		/// Saves the docdata staging. 
		/// </summary>
		/// <param name="strSource"></param>
		public override void Save(string strSource)
		{
			//Run commit instead of using an internal file save path.
			this.Commit();
		}

		/// <summary>
		/// Commit saves the DocData using the persist interface.
		/// </summary>
		public void Commit()
		{
			IVsPersistDocData objPersist = mobjDocData.Data as IVsPersistDocData;
			if (objPersist!=null)
			{
				int pfCanceled;
				string buff=string.Empty;
				// A plain save is requested, and the returned name and cancel flag are not checked.
				objPersist.SaveDocData(VSSAVEFLAGS.VSSAVE_Save,out buff, out pfCanceled);
			}
		}
		/// <summary>
		/// Upadted the xml markup content in the docdata.
		/// </summary>
		public void Update()
		{
			// The flag is accepted but not used by the overload.
			Update(false);
		}

        /// <summary>
        /// Updates the document content in the doc data
        /// </summary>
		/// <param name="blnUpdateProject">Specifies whether the document update should also update all config references.</param>
        public void Update(bool blnUpdateProject)
		{
            
            // type pointer to the IVsTextLines interface.
			TextManagerInterop.IVsTextLines objVsTextLines = mobjDocData.Data as TextManagerInterop.IVsTextLines;

			if (objVsTextLines != null)
			{
				// The file is checked out before editing so that a source-controlled config can be
				// written.
				mobjDocData.CheckoutFile(VWGPackage.Instance);
				string buf = OuterXml;
                int endx, endy;

                objVsTextLines.GetLastLineIndex(out endy, out endx);

				int rawLength = buf == null ? 0 : buf.Length;

				// The native copy is freed in finally even if ReplaceLines throws.
				IntPtr text = Marshal.StringToCoTaskMemAuto(buf);
				try {
                    
                    // The whole buffer, from (0,0) to the last line and index, is replaced with
                    // the current XML, so the editor always holds exactly OuterXml.
                    objVsTextLines.ReplaceLines(0, 0, endy, endx, text, rawLength, null);

				}
				finally 
				{
					Marshal.FreeCoTaskMem(text);
				}
			}



           
		}

		/// <summary>
		/// Creates an instance of a proxy with a given source.
		/// </summary>
		/// <param name="objVsProject"></param>
		/// <param name="strSource"></param>
		/// <returns></returns>
		public static ConfigXmlDocumentProxy CreateDocument(IVsProject objVsProject, string strSource)
		{
			//If the proxy does not exist in our references we wouldn't have it.
			//Otherwise we will reference an (upto) once loaded proxy
			ConfigXmlDocumentProxy objInstance = null;
			// The cached instance is reused only when it is non-null. A null entry left by
			// disposal falls through to a new load.
			if (mobjConfigs.ContainsKey(strSource))
				objInstance = mobjConfigs[strSource];

			//If we didn't find it, create a new instance.
			if (objInstance==null)
			{
				objInstance=new ConfigXmlDocumentProxy();
				objInstance.PreserveWhitespace = true;

				//On the first load we catch the exception, becuase on our first
				//access we may have a corrupted config file. The details on the 
				//exception will be delivered to the locating method.
				try
				{
					// A load failure is stored in LastException instead of being thrown. The
					// instance is returned uncached, so callers must check IsValid.
					objInstance.Load(objVsProject);

					//If the file was loaded add to our static collection 
					//and to out reference counting
					if (objInstance.IsValid)
					{
						mobjConfigs[strSource] = objInstance;
						mobjConfigsReferenceCount[strSource] = 1;
					}
					else
						objInstance.Terminate();
				}				
				catch(Exception objException)
				{
					objInstance.mobjLastException =  objException;
				}
			}
			else
				IncrementReferences(strSource);
			

			return objInstance;

		}

		/// <summary>
		/// This method will incease a reference count.
		/// </summary>
		/// <param name="strSource">Specifies the source for which the references count should be increased.</param>
		private static void IncrementReferences(string strSource)
		{
			//If the containing source we are increasing
			//Otherwise we are assingning 1 referenece
			if (mobjConfigsReferenceCount.ContainsKey(strSource))
				mobjConfigsReferenceCount[strSource] = mobjConfigsReferenceCount[strSource]+1 ;
			else
				mobjConfigsReferenceCount[strSource] = 1;

		}

		/// <summary>
		/// This method will reduce a reference count using the internal DisposeInstance method.
		/// </summary>
		/// <param name="strSource">Specifies the source for which the references count should be reduced. we are using the disposing method wich does not prevent a sudden disposal
		/// of the singleton level object. the object will remain static so future calls will reload it to the collection.
		/// The statement below will terminate the details of this config file by our current reference proxy
		/// it's just the ordinry reference decreased by 1, while the singleton proxy will remain with the static reference
		/// to the remaining project objects. a future access to the config will require a reload once again, 
		/// only in this case the singleton will be assigned by a new release reference proxy.
		/// We need this implementation to support unproper cleanup method by our clients accross other projects. 
		/// a good example for this case is to perform changes in the markup and after trying to locate the component see if its still loaded into our cache.
		/// we do. so the workaround fix is to simply access it once again to fire a reload assign and getting it's latest version.</param>
		private static void DecrementReferences(string strSource)
		{
			// When the count reaches zero the instance is disposed and its slot is nulled. An
			// unknown source does nothing.
			if (mobjConfigsReferenceCount.ContainsKey(strSource))
			{
				mobjConfigsReferenceCount[strSource] = mobjConfigsReferenceCount[strSource] - 1;
				if (mobjConfigsReferenceCount[strSource]==0)
				{
					mobjConfigs[strSource].Dispose();
					mobjConfigs[strSource] = null;
				}
			}
		}

		public void Terminate()
		{
			//After loading the document, use the instance reference to decrease the proper reference count
			if (mobjConfigs.ContainsKey(Source))
			{
				// Only the cached instance for this source decrements the count, so a stale or
				// uncached proxy cannot release someone else's reference.
				if (mobjConfigs[Source] == this)
					ConfigXmlDocumentProxy.DecrementReferences(Source);
			}
			
			
		}

		#endregion

		#region Properties


		/// <summary>
		/// Returns true/false to indicate whether loading the file was successfull or not.
		/// </summary>
		public bool IsValid
		{
			get{ return mblnValid; }
		}

		/// <summary>
		/// Returns true/false to indicate the dirty state reported by the document data.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				if (mobjDocData!=null)
				{
					IVsPersistDocData persist = mobjDocData.Data as IVsPersistDocData;
					if (persist != null) {
						int dirty;
						if (ErrorHandler.Succeeded(persist.IsDocDataDirty(out dirty))) {
							// A non-zero flag is reported here as dirty.
							return dirty != 0 ? true : false;
						}
					}


				}
				return false;
			}
		}

		/// <summary>
		/// Returns the full source path (not project relative) for the config file.
		/// </summary>
		public string Source
		{
			get{ return mstrSource; }
		}
		

		/// <summary>
		/// Holds the last exception that may have raised during load.
		/// </summary>
		public Exception LastException
		{
			get{ return mobjLastException;}
		}
		#endregion

		#region IVsDocumentLockHolder Members

		int IVsDocumentLockHolder.CloseDocumentHolder(uint dwSaveOptions)
		{

			return VSConstants.S_OK;
		}

		int IVsDocumentLockHolder.ShowDocumentHolder()
		{

			return VSConstants.S_OK;
		}

		#endregion

		public void Dispose()
		{

			if (!mblnDisposed)
			{
				mblnDisposed = true;
				if (mobjDocData != null)
					mobjDocData.Dispose();
			}


		}
	}

}
