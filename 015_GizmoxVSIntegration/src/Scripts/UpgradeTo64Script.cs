using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using VSLangProj;

namespace Gizmox.VSIntegration.Scripts
{
    public class UpgradeTo64Script : Script
    {
        protected override void RunScript()
        {
            Log("Starting upgrade to 6.4.");

            Log("Replacing RightToLeft boolean assignments to enumerator usage.");
            // Only the exact text ".RightToLeft = false;" in .cs files is matched; other spacing
            // or a true value is left unchanged.
            VWGHelperMethods.FindAndReplace(".RightToLeft = false;", ".RightToLeft = Gizmox.WebGUI.Forms.RightToLeft.Inherit;", "*.cs");

            Log("Replacing ToolBar.Click usage to ToolBar.ButtonClick event.");
            // The new delegate type is substituted along with the event name, so the handler
            // signature must also change, which the next replacement handles.
            VWGHelperMethods.FindAndReplace(".Click += new Gizmox.WebGUI.Forms.ToolBarItemHandler(", ".ButtonClick += new Gizmox.WebGUI.Forms.ToolBarButtonClickEventHandler(", "*.cs");

            Log("Replacing old ToolBar.Click handler with ToolBar.ButtonClick handler.");
            // Uses the Visual Studio find syntax, not .NET regex: {} are tagged groups, :i an
            // identifier, :b a blank. The sender and argument name are kept in \1 and \2 while
            // only the event args type is swapped. The trailing true selects pattern matching.
            VWGHelperMethods.FindAndReplace("{\\([:b]*object[:b]+:i[:b]*,[:b]*}ToolBarItemEventArgs{[:b]+:i\\)[:b]*[\\n]*[:b]*\\{}", 
                                            "\\1ToolBarButtonClickEventArgs\\2", "*.cs", true);

            Log("Done upgrading 6.4.");
        }

        /// <summary>
        /// Children of a class derived from the Gizmox.WebGUI.Forms.Component type are scanned with
        /// member checks on, so their functions are visited; other classes only recurse into nested
        /// types.
        /// </summary>
        private void RunScript(CodeClass objCodeClass)
        {
            bool blnIsComponent = IsVWGComponent(objCodeClass);

            if (blnIsComponent)
            {
                Log("Found VWG Component in {0}", objCodeClass.ProjectItem.Name);
                RunScript(objCodeClass.Children, true);
            }
            else
            {
                RunScript(objCodeClass.Children, false);
            }
        }


        /// <summary>
        /// Walks only the direct children of InitializeComponent and picks out assignment
        /// statements.
        /// </summary>
        private void RunInitializeComponentScript(CodeFunction objCodeFunction)
        {
            Log("Scanning InitializeComponent function {0} at {1}", objCodeFunction.Name, objCodeFunction.ProjectItem.Name);

            foreach (CodeElement objElement in objCodeFunction.Children)
            {
                if (objElement.Kind == vsCMElement.vsCMElementAssignmentStmt)
                {
                }
            }
        }

        /// <summary>
        /// Script loop. Scans InitializeComponent functions only.
        /// </summary>
        /// <param name="objCodeFunction"></param>
        private void RunScript(CodeFunction objCodeFunction)
        {
            // The match is by exact, case-sensitive name only, so any method called
            // InitializeComponent is scanned regardless of its signature.
            if (objCodeFunction.Name == "InitializeComponent")
            {
                RunInitializeComponentScript(objCodeFunction);
            }
        }

        /// <summary>
        /// Script loop. Used only under VS module
        /// </summary>
        /// <param name="objCodeStruct"></param>
        private void RunScript(CodeStruct objCodeStruct)
        {
            RunScript(objCodeStruct.Children);
        }

        /// <summary>
        /// Script loop. Used only under VS module
        /// </summary>
        /// <param name="objCodeNamespace"></param>
        private void RunScript(CodeNamespace objCodeNamespace)
        {
            RunScript(objCodeNamespace.Children);
        }

        /// <summary>
        /// Script loop
        /// </summary>
        /// <param name="objCodeElements"></param>
        private void RunScript(CodeElements objCodeElements)
        {
            RunScript(objCodeElements, false);
        }

        /// <summary>
        /// Script loop
        /// </summary>
        /// <param name="objCodeElements"></param>
        private void RunScript(CodeElements objCodeElements, bool blnCheckMembers)
        {
            //Loop through all CodeElements
            foreach (EnvDTE.CodeElement objCodeElement in objCodeElements)
            {
                if (objCodeElement is CodeNamespace)
                {
                    RunScript((CodeNamespace)objCodeElement);
                    continue;
                }

                if (objCodeElement is CodeClass)
                {
                    RunScript((CodeClass)objCodeElement);
                    continue;
                }

                if (objCodeElement is CodeStruct)
                {
                    RunScript((CodeStruct)objCodeElement);
                    continue;
                }

                // Nested types are processed before this check, so they are reached even when
                // members are not checked.
                if (!blnCheckMembers) continue;
                
                if (objCodeElement is CodeFunction)
                {
                    RunScript((CodeFunction)objCodeElement);
                    continue;
                }
            }
        }

        /// <summary>
        /// Checks if a code class is derived from VWG Component Class
        /// </summary>
        /// <param name="objCodeClass">Code Class</param>
        /// <returns>Whether or not this code is derived from VWG Component</returns>
        private bool IsVWGComponent(CodeClass objCodeClass)
        {
            // IsDerivedFrom is only on CodeClass2; when the cast fails the class is treated as not
            // a component.
            CodeClass2 objCodeClass2 = objCodeClass as CodeClass2;

            if (objCodeClass2 != null)
            {
                return (objCodeClass2.get_IsDerivedFrom(@"Gizmox.WebGUI.Forms.Component"));
            }
            
            return false;
        }

        /// <summary>
        /// Script loop. Used only under VS module
        /// </summary>
        /// <param name="objCodeModel"></param>
        private void RunScript(FileCodeModel objCodeModel)
        {
            RunScript(objCodeModel.CodeElements);
        }

        /// <summary>
        /// Script loop. Used only under VS module
        /// </summary>
        /// <param name="objProjects"></param>
        private void RunScript(Project[] objProjects)
        {
            foreach (Project objProject in objProjects)
            {
                RunScript(objProject);
            }
        }

        /// <summary>
        /// Script loop. Used only under VS module
        /// </summary>
        /// <param name="objProject"></param>
        private void RunScript(Project objProject)
        {
            Log(@"Scanning project {0}.", objProject.Name);
            RunScript(objProject.ProjectItems);
        }

        /// <summary>
        /// Script loop. Used only under VS module
        /// </summary>
        /// <param name="objProjectItems"></param>
        private void RunScript(ProjectItems objProjectItems)
        {
            foreach (ProjectItem objProjectItem in objProjectItems)
            {
                RunScript(objProjectItem);
            }
        }

        /// <summary>
        /// Script loop. Used only under VS module
        /// </summary>
        /// <param name="objProjectItem"></param>
        private void RunScript(ProjectItem objProjectItem)
        {
            // Items without a code model, such as folders or non-code files, are skipped but their
            // child items are still visited.
            FileCodeModel objCodeModel = objProjectItem.FileCodeModel;

            if (objCodeModel != null)
            {
                Log("Scanning {0}", objProjectItem.Name);
                RunScript(objCodeModel);
            }

            // Recursion covers nested items such as files under folders or dependent files.
            RunScript(objProjectItem.ProjectItems);
        }

        /// <summary>
        /// Check if a project is a C# or VB.Net project.
        /// </summary>
        /// <param name="objProject">Visual Studio Project object</param>
        /// <returns>True when project is a VB or a C# project.</returns>
        private bool IsVBOrCSharpProject(Project objProject)
        {
            // Only projects whose automation object is a VSProject pass; other project kinds
            // return false.
            return (((objProject.Object as VSProject) != null));
        }
    }
}
