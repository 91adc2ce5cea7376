/*
 * Supplies what the integration tests hand to the package. The sample form and control types are
 * compiled into this assembly, which SampleProject copies into the bin of a temporary copy of the
 * sample web project. SampleProject answers only for the root item's file name. Automation turns
 * any interface into a transparent proxy that answers calls from a table of delegates keyed by
 * member name, and Services is a service provider backed by a table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using Gizmox.VSIntegration;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Xunit;

namespace Gizmox.Tests.VSIntegration
{
    // The sample project's forms, logon form and controls (its output folder holds this assembly).
    public class SampleMainForm : Gizmox.WebGUI.Forms.Form { }
    /// <summary>
    /// Implements ILogonForm, giving the sample a form of that kind beside the main form.
    /// </summary>
    public class SampleLogonForm : Gizmox.WebGUI.Forms.Form, Gizmox.WebGUI.Common.Interfaces.ILogonForm { }
    public class SampleControl : Gizmox.WebGUI.Forms.Control { }
    public class SampleWebControl : System.Web.UI.WebControls.WebControl { public string Caption { get; set; } }

    /// <summary>
    /// A copy of Data/SampleWeb in a temp folder, its bin holding this assembly and the framework's,
    /// seen through IVsProject as the package sees a project (only its file name is asked).
    /// </summary>
    internal class SampleProject : IVsProject, IVsHierarchy
    {
        public readonly string Folder;

        public SampleProject()
        {
            // A new GUID per instance gives each project its own folder.
            Folder = Path.Combine(Path.GetTempPath(), "vsi-" + Guid.NewGuid().ToString("N"));
            string strSource = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VSIntegration", "Data", "SampleWeb");
            foreach (string strFile in Directory.GetFiles(strSource, "*", SearchOption.AllDirectories))
            {
                // Cutting off the source path and its separator gives the relative path, so
                // .../SampleWeb/sub/a.txt becomes sub/a.txt under Folder.
                string strTarget = Path.Combine(Folder, strFile.Substring(strSource.Length + 1));
                // Each file's folder is created first, because File.Copy does not create folders.
                Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
                File.Copy(strFile, strTarget);
            }
            Directory.CreateDirectory(Path.Combine(Folder, "bin"));
            foreach (string strName in new string[] { "Gizmox.Tests.dll", "Gizmox.WebGUI.Forms.dll", "Gizmox.WebGUI.Common.dll" })
            {
                // File.Copy is called without overwrite, so a file of the same name already in the
                // sample's bin makes this throw.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strName), Path.Combine(Folder, "bin", strName));
            }
        }

        public string Config
        {
            // The file is read afresh on each access, so it shows web.config as the code under
            // test has left it.
            get { return File.ReadAllText(Path.Combine(Folder, "web.config")); }
        }

        public int GetMkDocument(uint itemid, out string pbstrMkDocument)
        {
            // Only the root item names a document, the .csproj in Folder. Other items get null,
            // still with S_OK.
            pbstrMkDocument = itemid == VSConstants.VSITEMID_ROOT ? Path.Combine(Folder, "SampleWeb.csproj") : null;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// These members throw, so any call to them fails the test at once. Only the two property
        /// getters below answer E_NOTIMPL, with empty output.
        /// </summary>
        public int IsDocumentInProject(string pszMkDocument, out int pfFound, VSDOCUMENTPRIORITY[] pdwPriority, out uint pitemid) { throw new NotSupportedException(); }
        public int OpenItem(uint itemid, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame) { throw new NotSupportedException(); }
        public int GetItemContext(uint itemid, out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) { throw new NotSupportedException(); }
        public int GenerateUniqueItemName(uint itemidLoc, string pszExt, string pszSuggestedRoot, out string pbstrItemName) { throw new NotSupportedException(); }
        public int GetGuidProperty(uint itemid, int propid, out Guid pguid) { pguid = Guid.Empty; return VSConstants.E_NOTIMPL; }
        public int GetProperty(uint itemid, int propid, out object pvar) { pvar = null; return VSConstants.E_NOTIMPL; }
        public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp) { throw new NotSupportedException(); }
        public int GetSite(out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) { throw new NotSupportedException(); }
        public int QueryClose(out int pfCanClose) { throw new NotSupportedException(); }
        public int Close() { throw new NotSupportedException(); }
        public int SetGuidProperty(uint itemid, int propid, ref Guid rguid) { throw new NotSupportedException(); }
        public int SetProperty(uint itemid, int propid, object var) { throw new NotSupportedException(); }
        public int GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested) { throw new NotSupportedException(); }
        public int GetCanonicalName(uint itemid, out string pbstrName) { throw new NotSupportedException(); }
        public int ParseCanonicalName(string pszName, out uint pitemid) { throw new NotSupportedException(); }
        public int Unused0() { throw new NotSupportedException(); }
        public int AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie) { throw new NotSupportedException(); }
        public int UnadviseHierarchyEvents(uint dwCookie) { throw new NotSupportedException(); }
        public int Unused1() { throw new NotSupportedException(); }
        public int Unused2() { throw new NotSupportedException(); }
        public int Unused3() { throw new NotSupportedException(); }
        public int Unused4() { throw new NotSupportedException(); }
        public int AddItem(uint itemidLoc, VSADDITEMOPERATION dwAddItemOperation, string pszItemName, uint cFilesToOpen, string[] rgpszFilesToOpen, IntPtr hwndDlgOwner, VSADDRESULT[] pResult) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// A Visual Studio automation object (DTE, project, ...) answering the members a test names.
    /// </summary>
    internal class Automation : RealProxy, System.Runtime.Remoting.IRemotingTypeInfo
    {
        private readonly Dictionary<string, Func<object[], object>> mobjMembers;

        /// <summary>
        /// base(objType) makes objType the proxied type that TypeName and CanCastTo report on.
        /// </summary>
        private Automation(Type objType, Dictionary<string, Func<object[], object>> objMembers) : base(objType)
        {
            mobjMembers = objMembers;
        }

        public string TypeName
        {
            get { return GetProxiedType().FullName; }
            set { }
        }

        public bool CanCastTo(Type fromType, object o)
        {
            // Lets the proxy be cast to the proxied type or to any type it is assignable to, such
            // as its base interfaces.
            return fromType.IsAssignableFrom(GetProxiedType());
        }

        public static T Create<T>(Dictionary<string, Func<object[], object>> objMembers)
        {
            return (T)new Automation(typeof(T), objMembers).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage objMessage)
        {
            IMethodCallMessage objCall = (IMethodCallMessage)objMessage;
            Func<object[], object> objMember;
            // Members are looked up by method name alone, so overloads share one delegate, and a
            // property read arrives under its accessor name, such as get_Name.
            if (!mobjMembers.TryGetValue(objCall.MethodName, out objMember))
            {
                throw new NotSupportedException(objCall.MethodName);
            }
            // The delegate receives only the in arguments, and no out arguments are returned.
            return new ReturnMessage(objMember(objCall.InArgs), null, 0, objCall.LogicalCallContext, objCall);
        }
    }

    /// <summary>A service provider answering the package's services from a table.</summary>
    internal class Services : System.IServiceProvider
    {
        public readonly Dictionary<Type, object> Table = new Dictionary<Type, object>();

        public object GetService(Type serviceType)
        {
            object objService;
            // Services are looked up by exact type. Any type not in the table gives null.
            return Table.TryGetValue(serviceType, out objService) ? objService : null;
        }
    }
}
