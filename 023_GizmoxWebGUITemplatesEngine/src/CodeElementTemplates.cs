namespace Gizmox.WebGUI.Templates.Engine
{
    /// <summary>
    /// Describes one parameter of a generated method and renders it either as a declaration or as
    /// an argument in a call, in the syntax picked by Language.
    /// </summary>
    public class ParameterTemplate:CodeElementTemplate
    {
        private string mstrName;
        private string mstrType;
        private bool mblnIsOut = false;
        private bool mblnIsIn = false;
        private bool mblnIsByRef = false;

        public ParameterTemplate(MethodTemplate objOwner)
            : base(objOwner)
        {
        }

        /// <summary>
        /// Returns weather the parameter is 'Out' type
        /// </summary>
        public bool IsOut
        {
            get
            {
                return mblnIsOut;
            }
            set
            {
                mblnIsOut = value;
            }
        }

        /// <summary>
        /// Returns weather the parameter is 'In' type
        /// </summary>
        public bool IsIn
        {
            get
            {
                return mblnIsIn;
            }
            set
            {
                mblnIsIn = value;
            }
        }
        /// <summary>
        /// Returns weather the parameter is passed by reference ('ByRef', 'Ref') or Value ('ByVal')
        /// </summary>
        public bool IsByRef
        {
            get
            {
                return mblnIsByRef;
            }
            set
            {
                mblnIsByRef = value;
            }
        }

        /// <summary>
        /// Returns the name of the parameter
        /// </summary>
        public string Name
        {
            get
            {
                return mstrName;
            }
            set
            {
                mstrName = value;
            }
        }

        /// <summary>
        /// Returns the data type of the parameter
        /// </summary>
        public string Type
        {
            get
            {
                return mstrType;
            }
            set
            {
                mstrType = value;
            }
        }
        
        /// <summary>
        /// Builds one declaration entry. For Visual Basic with Type "Integer", Name "x" and IsByRef
        /// set, the result is "ByRef x As Integer". For C# with Type "int", Name "x" and only IsOut
        /// set, the result is "out int x".
        /// </summary>
        internal string GetDeclarationCode()
        {
            string strOut = "";            
            string strByRef = "";

            // Any Language value other than "vb", compared case-insensitively, falls through to C#
            // syntax.
            switch (Language.ToLowerInvariant())
            {
                case "vb":
                    strOut = IsOut ? "" : "";
                    // Visual Basic always states the passing mode, so a parameter that is not by
                    // reference still gets "ByVal".
                    strByRef = IsByRef ? "ByRef" : "ByVal";
                    return string.Format("{3}{2} {1} As {0}", Type, Name, strByRef, strOut);
            }

            // A parameter flagged both In and Out is not written as "out", so it falls back to
            // "ref" when it is by reference.
            strOut = (IsOut && !IsIn) ? "out " : "";
            // "out" and "ref" never appear together; "out" takes priority whenever both would
            // apply.
            strByRef = (IsByRef && (strOut == "")) ? "ref " : "";
            return string.Format("{3}{2}{0} {1}", Type, Name, strByRef, strOut);            
        }

        /// <summary>
        /// Builds one argument for a call list. C# calls repeat the "out" or "ref" modifier from
        /// the declaration so the call matches it, and Visual Basic needs only the name.
        /// </summary>
        internal string GetCallingnCode()
        {            
            string strOut;
            string strByRef;

            switch (Language.ToLowerInvariant())
            {
                case "vb":
                    return Name;
            }

            strOut = (IsOut && !IsIn) ? "out " : "";
            strByRef = (IsByRef && (strOut == "")) ? "ref " : "";
            return string.Format("{2}{1}{0}", Name, strByRef, strOut);
        }
    }

    /// <summary>
    /// Renders an ordered list of parameters as a comma-separated declaration or call list. An
    /// empty list gives an empty string.
    /// </summary>
    public class ParameterTemplates : CodeElements<ParameterTemplate>
    {
        internal string GetDeclarationCode()
        {
            System.Text.StringBuilder objBuilder = new System.Text.StringBuilder();
            foreach (ParameterTemplate objEventParameter in this)
            {
                // A separator goes before every entry except the first. An entry that renders as
                // an empty string keeps the builder empty, so no separator is added after it.
                if (objBuilder.Length > 0)
                {
                    objBuilder.Append(", ");
                }

                objBuilder.Append(objEventParameter.GetDeclarationCode());
            }

            return objBuilder.ToString();
        }
        internal string GetCallingnCode()
        {
            System.Text.StringBuilder objBuilder = new System.Text.StringBuilder();
            foreach (ParameterTemplate objEventParameter in this)
            {
                if (objBuilder.Length > 0)
                {
                    objBuilder.Append(", ");
                }

                objBuilder.Append(objEventParameter.GetCallingnCode());
            }

            return objBuilder.ToString();
        }
    }

    /// <summary>
    /// Creates a template that replaces an CLR event
    /// </summary>    
    public class EventTemplate : MemberTemplate
    {
        private string mstrCategory;
        private string mstrDescription;
        private bool mstrIsBrowsable = false;
        private System.Reflection.ParameterInfo[] marrEventParametersInfo = null;
        private ParameterTemplates mobjParameterTemplates = null;
        private MethodTemplate mobjEventMethodTemplate = null;

        public EventTemplate(CodeFileTempleate objOwner)
            : base(objOwner)
        {
        }

        public EventTemplate(CodeFileTempleate objOwner, string strSubTemplateName, System.Reflection.MemberInfo obMemberInfo)
            : base(objOwner, strSubTemplateName, obMemberInfo)
        {
        }
        
        /// <summary>
        /// Returns or sets the name of the code element
        /// </summary>
        public override string Name
        {
            get
            {
                return base.Name;
            }

            set
            {
                // The refactored name is worked out again every time Name is set, from the stored
                // member info and the current Language. Language should therefore be settled
                // before Name is assigned.
                base.Name = value;
                //check the delegate name and attempt to parse it 
                //so we can convert it into .NET compliant event conventios
                RefactoredName = TemplateUtils.GetRefactoredEventName(mobjMemberInfo as System.Reflection.EventInfo, Language);
            }
        }

        /// <summary>
        /// Lower-case text, ready to be placed directly into generated attribute code.
        /// </summary>
        public string Browsable
        {
            get
            {
                return IsBrowsable ? "true" : "false";
            }
        }

        internal System.Reflection.ParameterInfo[] EventParametersInfo
        {
            get
            {
                return marrEventParametersInfo;
            }
            set
            {
                marrEventParametersInfo = value;
            }
        }

        /// <summary>
        /// Created on first use and shared by every parameter template as their owner, so they all
        /// inherit the same file's language.
        /// </summary>
        private MethodTemplate EventMethodTemplate
        {
            get
            {
                if(mobjEventMethodTemplate == null)
                {
                    mobjEventMethodTemplate = new MethodTemplate(this.Owner as CodeFileTempleate);
                }

                return mobjEventMethodTemplate;
            }
        }

        /// <summary>
        /// Built once, on first read, from EventParametersInfo. Changing EventParametersInfo or
        /// Language later does not rebuild it. It stays null when there is no parameter info or the
        /// array is empty.
        /// </summary>
        private ParameterTemplates ParameterTemplates
        {
            get
            {
                if (mobjParameterTemplates == null)
                {
                    if ((EventParametersInfo != null) && (EventParametersInfo.Length > 0))
                    {
                        mobjParameterTemplates = new ParameterTemplates();
                        foreach (System.Reflection.ParameterInfo obParameterInfo in EventParametersInfo)
                        {
                            ParameterTemplate objEventParameterTemplate = new ParameterTemplate(EventMethodTemplate);
                            objEventParameterTemplate.Name = obParameterInfo.Name;
                            objEventParameterTemplate.Type = TemplateUtils.GetTypeName(obParameterInfo.ParameterType, Language); 
                            objEventParameterTemplate.IsIn = obParameterInfo.IsIn;
                            objEventParameterTemplate.IsOut = obParameterInfo.IsOut;
                            // By-reference is read from the parameter type, because reflection
                            // marks ref and out parameters with a by-reference type. IsOut and
                            // IsIn come from the parameter attributes.
                            objEventParameterTemplate.IsByRef = obParameterInfo.ParameterType.IsByRef;
                            mobjParameterTemplates.Add(objEventParameterTemplate);
                        }
                    }
                }

                return mobjParameterTemplates;
            }
        }

        /// <summary>
        /// Argument list for calling the event handler. It is empty when the event has no
        /// parameters.
        /// </summary>
        public string EventParameters
        {
            get
            {
                if (this.ParameterTemplates != null)
                {
                    return this.ParameterTemplates.GetCallingnCode();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Parameter declaration list for the event handler signature. It is empty when the event
        /// has no parameters.
        /// </summary>
        public string EventParametersDefinition
        {
            get
            {
                if (this.ParameterTemplates != null)
                {
                    return this.ParameterTemplates.GetDeclarationCode();
                }

                return string.Empty;                
            }
        }

        /// <summary>
        /// Returns or sets whether the event signature should be shown in the events list at design time
        /// </summary>
        public bool IsBrowsable
        {
            get
            {
                return mstrIsBrowsable;
            }
            set
            {
                mstrIsBrowsable = value;
            }
        }
        /// <summary>
        /// Returns or sets the category attribute of the MVC event at design time
        /// </summary>
        public string Category
        {
            get
            {
                return mstrCategory;
            }
            set
            {
                mstrCategory = value;
            }
        }
        /// <summary>
        /// Returns or sets the description attribute of the MVC event at design time
        /// </summary>
        public string Description
        {
            get
            {
                return mstrDescription;
            }
            set
            {
                mstrDescription = value;
            }
        }
    }

    public class EventTemplates : CodeElements<EventTemplate>
    {
    }

    /// <summary>
    /// Defines a resource for an assigned designer code file template.
    /// </summary>
    /// <remarks>
    /// When resources are set in a code file template, a designer resource file will be created 
    /// with the settings specified by this class.
    /// </remarks>
    public class ResourceTemplate : CodeElementTemplate
    {
        /// <summary>
        /// The constructor. 
        /// </summary>
        /// <param name="objOwner">A reference to the parent CodeElementTemplate</param>
        public ResourceTemplate(CodeElementTemplate objOwner)
            : base(objOwner)
        {

        }
    }
}
