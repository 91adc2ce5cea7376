/*
 * Serves as the root scope of the resource compiler and owns the state shared by every scope below
 * it: compile options, the table that turns each definition into its output address, the
 * registries of collectors, theme assemblies and component scopes, and the counter that hands out
 * scope IDs. Compile runs the precompile, definition and reference passes in that order, and
 * precompile clears the address table and naming counters first, so addresses are assigned fresh
 * on each compile. References are resolved by walking up the scope chain. An unresolved reference
 * gets an implicit global definition whose address comes from the same table.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;

using Gizmox.WebGUI.Server.Compiler.Collectors;
using Gizmox.WebGUI.Server.Compiler.Collections;
using Gizmox.WebGUI.Server.Compiler.Definitions;
using Gizmox.WebGUI.Server.Compiler.References;
using Gizmox.WebGUI.Server.Compiler.Locators;

using Gizmox.WebGUI.Server.Compiler.Resources;

using Gizmox.WebGUI.Server;

namespace Gizmox.WebGUI.Server.Compiler
{
    internal class GlobalScope : GenericScope
    {
        /// <summary>
        /// Source of scope IDs. PrecompileProject does not reset it, so IDs keep rising across
        /// compiles.
        /// </summary>
        private int m_intScopeIDs = 0;
        private CollectorCollection m_objCollectors;
        private ScopeExpressions m_objExpressions;
        private ThemeAssembliesCollection m_objThemeAssemblies;
        private ExtensionCollection m_objExtensions;
        private bool m_blnComments = true;
        /// <summary>
        /// Maps a "scopeID.name.type" key, built in GetDefinitionAddress, to the address string
        /// handed out for it, so every definition and reference that shares a key gets the same
        /// address.
        /// </summary>
        private Hashtable m_objDefinitionsAddresses;

        private bool m_blnWhiteSpaces = true;
        /// <summary>
        /// When true, GetDefinitionAddress replaces names with short counter-based addresses. When
        /// false it keeps the names and only appends ordinals to make them unique.
        /// </summary>
        private bool m_blnObscuring = false;
        /// <summary>
        /// When true, non-global definitions are keyed by their generic scope's ID, so equal names
        /// in different scopes get separate addresses. When false, every definition is keyed by the
        /// global scope's ID.
        /// </summary>
        private bool m_blnScoping = true;

        /// <summary>
        /// intFunctionCount, intFunctionParamCount and intClassCount number the obscured f, v and c
        /// addresses. JS function arguments and JS variables both draw on intFunctionParamCount.
        /// </summary>
        private int intFunctionCount = 0;
        private int intFunctionParamCount = 0;
        private int intVariableCount = 0;
        private int intClassCount = 0;

        /// <summary>
        /// Number the obscured t, tp and tv addresses of XSLT templates, template parameters and
        /// template variables.
        /// </summary>
        private int intXsltTemplatesCount = 0;
        private int intXsltTemplateParamsCount = 0;
        private int intXsltTemplateVariablesCount = 0;

        /// <summary>
        /// Every name handed out while Obscuring is off, across all scopes and kinds, so an
        /// unobscured name is not given out twice within one compile.
        /// </summary>
        private ArrayList m_objDefinedNames;
        /// <summary>
        /// ComponentScope objects registered through RegisteComponentScope, searched in
        /// registration order by GetComponentMethod.
        /// </summary>
        private ArrayList m_objDefinedComponents;
        /// <summary>
        /// Cache from a component Type to the scope GetComponentMethod resolved for it, including
        /// the default scope when no registered scope matched.
        /// </summary>
        private Hashtable m_objDefinedComponentScopes;
        private GeneralCollector _objGenericCollectors;
        public GlobalScope()
            : base(null, "Global")
        {
            m_objDefinitionsAddresses = new Hashtable();

            m_objDefinedNames = new ArrayList();

            m_objDefinedComponents = new ArrayList();

            m_objDefinedComponentScopes = new Hashtable();
        }


        /// <summary>
        /// Built on first access and then reused. It bundles one generic collector each for HTML,
        /// script, CSS, XSLT and content, in that order.
        /// </summary>
        public IResourceCollector GenericCollector
        {
            get
            {

                if (_objGenericCollectors == null)
                {
                    _objGenericCollectors = new GeneralCollector();
                    _objGenericCollectors.AddCollector(this.CreateGenericHtmlCollector());
                    _objGenericCollectors.AddCollector(this.CreateGenericScriptCollector());
                    _objGenericCollectors.AddCollector(this.CreateGenericCssCollector());
                    _objGenericCollectors.AddCollector(this.CreateGenericXsltCollector());
                    _objGenericCollectors.AddCollector(this.CreateGenericContentCollector());
                }
                return _objGenericCollectors;
            }
        }

        internal void RegisteComponentScope(ComponentScope objComponentScope)
        {
            m_objDefinedComponents.Add(objComponentScope);
        }
        public bool Comments
        {
            get
            {
                return m_blnComments;
            }
            set
            {
                m_blnComments = value;
            }
        }
        public bool WhiteSpaces
        {
            get
            {
                return m_blnWhiteSpaces;
            }
            set
            {
                m_blnWhiteSpaces = value;
            }
        }
        public bool Obscuring
        {
            get
            {
                return m_blnObscuring;
            }
            set
            {
                m_blnObscuring = value;
            }
        }
        public bool Scoping
        {
            get
            {
                return m_blnScoping;
            }
            set
            {
                m_blnScoping = value;
            }
        }
        internal override GlobalScope Global
        {
            get { return this; }
        }

        /// <summary>
        /// Increments before returning, so the first ID handed out is 1.
        /// </summary>
        internal int GenerateScopeID()
        {
            m_intScopeIDs++;
            return m_intScopeIDs;
        }

        /// <summary>
        /// When theme assemblies are registered and the filter differs from the default theme's
        /// Name, only that theme's assemblies are searched, each under "&lt;assembly
        /// name&gt;.&lt;resource name&gt;", and the first stream found wins. The main assembly is
        /// not consulted then, so null comes back when the theme or the resource is absent.
        /// Otherwise the resource is read from objMainAssembly under its name unchanged.
        /// </summary>
        internal Stream GetResourceStream(Assembly objMainAssembly, string strResourceName, string strThemeFilter)
        {
            Stream objResourceStream = null;
            if ((this.m_objThemeAssemblies != null) && (strThemeFilter != Gizmox.WebGUI.Forms.Theme.Default.Name))
            {
                ThemeAssemblies objTheme = this.m_objThemeAssemblies.GetThemeAssembliesByName(strThemeFilter);
                Stream objStream = null;
                if (objTheme != null)
                {
                    foreach (Assembly objAssembly in objTheme.Assemblies)
                    {
                        objStream = objAssembly.GetManifestResourceStream(objAssembly.GetName().Name + "." + strResourceName);
                        if (objStream != null)
                        {
                            objResourceStream = objStream;
                            break;
                        }
                    }
                }

                return objResourceStream;
            }
            return objMainAssembly.GetManifestResourceStream(strResourceName);
        }


        /// <summary>
        /// Finds the scope that defines a component's member and returns that scope's method name
        /// for it. On a cache miss, the type and then each of its base types are matched against
        /// the registered component scopes, so a scope registered for a base class serves its
        /// subclasses. Example: C derives from B and a scope is registered only for B; C maps to
        /// B's scope, and later calls hit the cache. With no match the default scope is used, and
        /// with no scope at all the member name comes back unchanged.
        /// </summary>
        internal string GetComponentMethod(Type objComponent, string strMember, GenericScope objDefaultScope)
        {
            GenericScope objScope = null;
            if (objComponent != null)
            {
                objScope = this.m_objDefinedComponentScopes[objComponent] as GenericScope;

                if (objScope == null)
                {
                    ArrayList objRelatedTypes = GetRelatedTypes(objComponent);

                    //go over all types in order of their inheritences
                    foreach (Type objRelatedType in objRelatedTypes)
                    {
                        //retrieve the definition scope of the member defininition

                        foreach (ComponentScope objDefinedComponentScope in this.m_objDefinedComponents)
                        {
                            if (objDefinedComponentScope.ComponentType == objRelatedType)
                            {
                                // Caches the match under the requested type, not the matched base
                                // type, so the next lookup for objComponent skips the walk.
                                this.m_objDefinedComponentScopes[objComponent] = objScope = objDefinedComponentScope;
                                break;
                            }
                        }
                        //break once founded
                        if (objScope != null)
                        {
                            break;
                        }
                    }
                }
                if (objScope == null)
                {
                    // Once cached (when objDefaultScope is not null), the fallback stays for this
                    // type even if a matching component scope is registered later.
                    this.m_objDefinedComponentScopes[objComponent] = objScope = objDefaultScope;
                }
            }
            else
            {
                // Without a component type nothing is cached.
                objScope = objDefaultScope;
            }

            if (objScope != null)
            {
                return objScope.GetMethodName(strMember);
            }
            else
            {
                return strMember;
            }


        }

        /// <summary>
        /// Lists the type followed by its base types, nearest first, stopping before System.Object.
        /// For C : B : Object the result is [C, B].
        /// </summary>
        private ArrayList GetRelatedTypes(Type objComponent)
        {
            ArrayList objList = new ArrayList();
            objList.Add(objComponent);
            Type objCurrentComponent = objComponent;
            while (objCurrentComponent.BaseType != typeof(Object))
            {
                objList.Add(objCurrentComponent.BaseType);
                objCurrentComponent = objCurrentComponent.BaseType;
            }
            return objList;
        }

        /// <summary>
        /// Gathers every reference bound to objDefinition from objScope and all scopes below it.
        /// Only ContentScope instances are checked for references, but the children of every scope
        /// are visited.
        /// </summary>
        internal EntityReferenceCollection GetDefinitionReferences(Scope objScope, EntityDefinition objDefinition)
        {
            EntityReferenceCollection objReferences = new EntityReferenceCollection();
            this.AddDefinitionReferences(objScope, objDefinition, objReferences);
            return objReferences;
        }

        /// <summary>
        /// Depth-first: a scope's own references are added before those of its sub-scopes, and
        /// EntityReferenceCollection.Add drops repeats.
        /// </summary>
        private void AddDefinitionReferences(Scope objScope, EntityDefinition objDefinition, EntityReferenceCollection objReferences)
        {
            if (objScope is ContentScope)
            {
                foreach (EntityReference objReference in objScope.References)
                {
                    if (objReference.Definition == objDefinition)
                    {
                        objReferences.Add(objReference);
                    }
                }
            }
            foreach (Scope subScope in objScope.Scopes)
            {
                AddDefinitionReferences(subScope, objDefinition, objReferences);
            }
        }

        /// <summary>
        /// Returns the output address of a definition, creating it on first request. The key
        /// combines scope ID, name and type, with JS function arguments keyed as JS variables, so
        /// an argument and a variable of the same name in the same scope share one address. Later
        /// calls with the same key return the stored address, so a definition and all its
        /// references agree.
        /// </summary>
        internal string GetDefinitionAddress(Scope objScope, EntityDefinition objDefinition)
        {
            // Global definitions, and every definition when Scoping is off, are keyed by the
            // global scope's ID and so share one address space.
            int intScope = ((m_blnScoping && (!objDefinition.IsGlobal)) ? objScope.Generic.ScopeID : objScope.Global.ScopeID);
            string strDefinitionType = "";
            switch (objDefinition.Type)
            {
                case "JSFunctionArgument":
                    strDefinitionType = "JSVariable";
                    break;
                default:
                    strDefinitionType = objDefinition.Type;
                    break;
            }
            string strHashCode = string.Format("{0}.{1}.{2}", intScope, objDefinition.Name, strDefinitionType);
            string strSuffixName = "";
            string strPrefixName = objDefinition.Name;
            // A CSS class is split at its last underscore, if that underscore is past position 0.
            // "Button_Hover" gives prefix "Button" and suffix "_Hover", and the key uses only the
            // prefix, so "Button", "Button_Hover" and "Button_Down" share one address with each
            // suffix put back on. A name like "_x", or one without an underscore, is kept whole.
            if (objDefinition.Type == "CssClass")
            {
                int intIndex = objDefinition.Name.LastIndexOf("_");
                if (intIndex > 0)
                {
                    strSuffixName = objDefinition.Name.Substring(intIndex, objDefinition.Name.Length - intIndex);
                    strPrefixName = objDefinition.Name.Substring(0, intIndex);
                    strHashCode = string.Format("{0}.{1}.{2}", intScope, strPrefixName, strDefinitionType);
                }
            }
            if (!m_objDefinitionsAddresses.Contains(strHashCode))
            {
                // An obscured address is a kind letter plus the next counter value. The first JS
                // function becomes f1, and the first CSS class c1, which is returned as c1_Hover
                // for "Button_Hover". Kinds not listed keep their name prefix without a uniqueness
                // check.
                if (this.Obscuring)
                {
                    switch (objDefinition.Type)
                    {
                        case "JSFunction":
                            intFunctionCount++;
                            m_objDefinitionsAddresses[strHashCode] = "f" + intFunctionCount.ToString();
                            break;
                        case "JSFunctionArgument":
                            intFunctionParamCount++;
                            m_objDefinitionsAddresses[strHashCode] = "v" + intFunctionParamCount.ToString();
                            break;
                        case "JSVariable":
                            intFunctionParamCount++;
                            m_objDefinitionsAddresses[strHashCode] = "v" + intFunctionParamCount.ToString();
                            break;
                        case "CssClass":
                            intClassCount++;
                            m_objDefinitionsAddresses[strHashCode] = "c" + intClassCount.ToString();
                            break;
                        case "XsltTemplate":
                            intXsltTemplatesCount++;
                            m_objDefinitionsAddresses[strHashCode] = "t" + intXsltTemplatesCount.ToString();
                            break;
                        case "XsltTemplateParam":
                            intXsltTemplateParamsCount++;
                            m_objDefinitionsAddresses[strHashCode] = "tp" + intXsltTemplateParamsCount.ToString();
                            break;
                        case "XsltTemplateVariable":
                            intXsltTemplateVariablesCount++;
                            m_objDefinitionsAddresses[strHashCode] = "tv" + intXsltTemplateVariablesCount.ToString();
                            break;

                        default:
                            m_objDefinitionsAddresses[strHashCode] = strPrefixName;
                            break;
                    }
                }
                else
                {
                    // Unobscured names stay readable but must be unique across the whole compile.
                    // If "init" was already handed out, the next distinct key named init gets
                    // "init1", then "init2", and so on.
                    int intOrdinal = 0;
                    string strUniqueName = strPrefixName;
                    while (m_objDefinedNames.Contains(strUniqueName))
                    {
                        intOrdinal++;
                        strUniqueName = string.Format("{0}{1}", strPrefixName, intOrdinal);
                    }
                    strPrefixName = strUniqueName;
                    m_objDefinedNames.Add(strPrefixName);
                    m_objDefinitionsAddresses[strHashCode] = strPrefixName;
                }
            }
            
            // Only CSS classes get their split-off suffix appended; the stored address never
            // includes it.
            switch (objDefinition.Type)
            {
                case "CssClass":
                    return ((string)m_objDefinitionsAddresses[strHashCode]) + strSuffixName;
            }

            return (string)m_objDefinitionsAddresses[strHashCode];
        }

        /// <summary>
        /// Looks for a definition with exactly this name and exact runtime type (a subclass does
        /// not match), first in objScope and then in each enclosing scope through
        /// ParentScope.Container. Returns null if none is found or if any argument is null.
        /// </summary>
        internal EntityDefinition GetNamedMemberDefinition(Scope objScope, string strMember, Type objDefinitionType)
        {
            if ((objScope != null) && (strMember != null) && (objDefinitionType != null))
            {
                foreach (EntityDefinition objDefinition in objScope.Definitions)
                {
                    if ((objDefinition.Name == strMember) && (objDefinition.GetType() == objDefinitionType))
                    {
                        return objDefinition;
                    }
                }
                if (objScope.ParentScope != null)
                {
                    return GetNamedMemberDefinition(objScope.ParentScope.Container, strMember, objDefinitionType);
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves a reference to the nearest definition of its name that the reference accepts
        /// through IsValidDefinition, searching outward the same way as GetNamedMemberDefinition.
        /// Only a miss in the outermost scope, or a null scope, reaches the fallback below.
        /// </summary>
        internal EntityDefinition GetReferenceDefinition(Scope objScope, EntityReference objReference)
        {
            if ((objScope != null) && (objReference != null))
            {
                foreach (EntityDefinition objDefinition in objScope.Definitions)
                {
                    if ((objDefinition.Name == objReference.Name) && objReference.IsValidDefinition(objDefinition))
                    {
                        return objDefinition;
                    }
                }
                if (objScope.ParentScope != null)
                {
                    return GetReferenceDefinition(objScope.ParentScope.Container, objReference);
                }
            }

            // Variable, template parameter, function and class references get a new definition on
            // the global scope, with a zero-length locator and an address from
            // GetDefinitionAddress. That address is keyed on the global scope's ID, so every
            // unresolved reference with the same name and kind gets the same address. Other
            // reference kinds, and a null reference, yield null.
            EntityDefinition objGlobalDefinition = null;
            if (objReference is VariableReference)
            {
                objGlobalDefinition = new VariableDefinition(objReference.Scope.Global, new IndexLocator(this, 0, 0), objReference.Name);
                objGlobalDefinition.SetAddress(this.GetDefinitionAddress(objReference.Scope.Global, objGlobalDefinition));
            }
            if (objReference is TemplateParamReference)
            {
                objGlobalDefinition = new TemplateParamDefinition(objReference.Scope.Global, new IndexLocator(this, 0, 0), objReference.Name);
                objGlobalDefinition.SetAddress(this.GetDefinitionAddress(objReference.Scope.Global, objGlobalDefinition));
            }
            if (objReference is FunctionReference)
            {
                objGlobalDefinition = new FunctionDecleration(objReference.Scope.Global, new IndexLocator(this, 0, 0), objReference.Name);
                objGlobalDefinition.SetAddress(this.GetDefinitionAddress(objReference.Scope.Global, objGlobalDefinition));
            }
            if (objReference is ClassReference)
            {
                objGlobalDefinition = new ClassDefinition(objReference.Scope.Global, new IndexLocator(this, 0, 0), objReference.Name);
                objGlobalDefinition.SetAddress(this.GetDefinitionAddress(objReference.Scope.Global, objGlobalDefinition));
            }

            return objGlobalDefinition;
        }

        /// <summary>
        /// PrecompileProject runs first so that the address table and naming counters are empty
        /// before the definition and reference passes.
        /// </summary>
        public void Compile()
        {
            this.PrecompileProject();
            this.CompileDefinitions();
            this.CompileReferences();
        }

        protected override void PrecompileProject()
        {
            // Resets addresses and counters so a recompile starts numbering from 1 again; the
            // defined-names list is reset too, so unobscured names start without ordinals.
            m_objDefinitionsAddresses = new Hashtable();
            m_objDefinedNames.Clear();
            intFunctionCount = 0;
            intVariableCount = 0;
            intFunctionParamCount = 0;
            intClassCount = 0;


            intXsltTemplatesCount = 0;
            intXsltTemplateParamsCount = 0;
            intXsltTemplateVariablesCount = 0;

            base.PrecompileProject();
        }

        /// <summary>
        /// Registers an assembly under a theme name. GetResourceStream searches these assemblies
        /// when the theme filter names a non-default theme.
        /// </summary>
        public void AddThemeAssembly(Assembly objAssembly, string strThemeName)
        {
            this.ThemeAssemblies.Add(new ThemeAssemblies(objAssembly, strThemeName));
        }
        /// <summary>
        /// Loads the assembly by partial name, then registers it like the overload above.
        /// </summary>
        public void AddThemeAssembly(string strPartialName, string strThemeName)
        {
            AddThemeAssembly(Assembly.LoadWithPartialName(strPartialName), strThemeName);
        }
        /// <summary>
        /// Get-or-create by name: returns the collector registered under strCollectorName if it is
        /// a ScriptCollector; otherwise creates one bound to this scope and adds it to Collectors.
        /// The CSS, XSLT, content and HTML variants below follow the same pattern.
        /// </summary>
        public ScriptCollector CreateScriptCollector(string strCollectorName)
        {
            ScriptCollector objScriptsCollector = this.Collectors[strCollectorName] as ScriptCollector;
            if (objScriptsCollector == null)
            {
                objScriptsCollector = new ScriptCollector(this, strCollectorName);
                this.Collectors.AddCollector(objScriptsCollector);
            }
            return objScriptsCollector;
        }

        public CssCollector CreateCssCollector(string strCollectorName)
        {
            CssCollector objCssCollector = this.Collectors[strCollectorName] as CssCollector;
            if (objCssCollector == null)
            {
                objCssCollector = new CssCollector(this, strCollectorName);
                this.Collectors.AddCollector(objCssCollector);
            }
            return objCssCollector;
        }

        public XsltCollector CreateXsltCollector(string strCollectorName)
        {
            XsltCollector objXsltCollector = this.Collectors[strCollectorName] as XsltCollector;
            if (objXsltCollector == null)
            {
                objXsltCollector = new XsltCollector(this, strCollectorName);
                this.Collectors.AddCollector(objXsltCollector);
            }
            return objXsltCollector;
        }

        /// <summary>
        /// Keyed by resource name rather than collector name, but otherwise the same get-or-create.
        /// </summary>
        internal ContentCollector CreateContentCollector(string strResourceName)
        {
            ContentCollector objContentCollector = this.Collectors[strResourceName] as ContentCollector;
            if (objContentCollector == null)
            {
                objContentCollector = new ContentCollector(this, strResourceName);
                this.Collectors.AddCollector(objContentCollector);
            }
            return objContentCollector;
        }




        public HtmlCollector CreateHtmlCollector(string strCollectorName)
        {
            HtmlCollector objHtmlCollector = this.Collectors[strCollectorName] as HtmlCollector;
            if (objHtmlCollector == null)
            {
                objHtmlCollector = new HtmlCollector(this, strCollectorName);
                this.Collectors.AddCollector(objHtmlCollector);
            }
            return objHtmlCollector;
        }


        /// <summary>
        /// Each call returns a new generic collector bound to this scope. GenericCollector calls
        /// these once and keeps the results.
        /// </summary>
        public IResourceCollector CreateGenericHtmlCollector()
        {
            return new HtmlCollector.GenericCollector(this);
        }
        public IResourceCollector CreateGenericScriptCollector()
        {
            return new ScriptCollector.GenericCollector(this);
        }
        public IResourceCollector CreateGenericCssCollector()
        {
            return new CssCollector.GenericCollector(this);
        }
        public IResourceCollector CreateGenericXsltCollector()
        {
            return new XsltCollector.GenericCollector(this);
        }
        public IResourceCollector CreateGenericContentCollector()
        {
            return new ContentCollector.GenericCollector(this);
        }

        /// <summary>
        /// Created on first access. The same lazy pattern backs Expressions, Extensions and
        /// ThemeAssemblies.
        /// </summary>
        public CollectorCollection Collectors
        {
            get
            {
                if (m_objCollectors == null)
                {
                    m_objCollectors = new CollectorCollection();
                }
                return m_objCollectors;
            }
        }
        internal ScopeExpressions Expressions
        {
            get
            {
                if (m_objExpressions == null)
                {
                    m_objExpressions = new ScopeExpressions(this);
                }
                return m_objExpressions;
            }
        }

        public ExtensionCollection Extensions
        {
            get
            {
                if (m_objExtensions == null)
                {
                    m_objExtensions = new ExtensionCollection(this);
                }
                return m_objExtensions;
            }
        }

        public ThemeAssembliesCollection ThemeAssemblies
        {
            get
            {
                if (this.m_objThemeAssemblies == null)
                {
                    this.m_objThemeAssemblies = new ThemeAssembliesCollection();
                }
                return this.m_objThemeAssemblies;
            }
        }




        /// <summary>
        /// Builds a new collection from the child scopes and extensions on every read; nothing is
        /// cached here.
        /// </summary>
        public override EntityDefinitionCollection Definitions
        {
            get { return new EntityDefinitionCollection(this.Scopes, this.Extensions); }
        }


    }


}
