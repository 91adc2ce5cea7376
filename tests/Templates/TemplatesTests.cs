/*
 * Checks the class template engine end to end. Generate fills an InheritedTemplate with a base
 * class, base namespace, name and language, and saves it into a new temporary folder using the
 * Templates folder beside the test binaries. It returns the file name the template reports. The
 * first test reads the generated C# and VB code and designer files back and checks the class
 * header and the inheritance. The second test checks that a field template added to Fields can be
 * looked up by its own CodeElementKey.
 */
using System;
using System.IO;
using Gizmox.WebGUI.Templates;
using Gizmox.WebGUI.Templates.Engine;
using Gizmox.WebGUI.Templates.Engine.Generators;
using Gizmox.WebGUI.Templates.Engine.Resolvers;
using Xunit;

namespace Gizmox.Tests.Templates
{
    public class TemplatesTests
    {
        /// <summary>
        /// Templates are read from a Templates folder next to the test assembly, so that folder has
        /// to be present in the build output.
        /// </summary>
        private static readonly string TemplatesDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates");

        private static string Generate(string strLanguage, string strName, string strBaseNamespace, string strBaseClass, out string strDir)
        {
            // Each call gets its own folder under the temp path, named by a new GUID, so tests and
            // runs never see each other's files; callers delete it when done.
            strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(strDir);
            // As the inheritance dialog does: a ClassTemplate filled and saved through a generator and a resolver.
            InheritedTemplate objInherited = new InheritedTemplate();
            objInherited.BaseClass = strBaseClass;
            objInherited.BaseNamespace = strBaseNamespace;
            // The remaining properties are set through the ClassTemplate view of the same object,
            // as code holding only the base type would set them.
            ClassTemplate objTemplate = objInherited;
            objTemplate.Namespace = "Tests.App";
            objTemplate.Name = strName;
            objTemplate.Language = strLanguage;
            // Save writes through the DirectoryGenerator into strDir and reads template sources
            // through the DirectoryResolver. FileName is read afterwards and is expected to carry
            // the language's extension: MainForm with cs gives MainForm.cs.
            objTemplate.Save(new DirectoryGenerator(strDir), new DirectoryResolver(TemplatesDir));
            return objTemplate.FileName;
        }

        [Fact]
        public void FormClassAndInheritedFormAreGenerated()
        {
            string strDir;
            Assert.Equal("MainForm.cs", Generate("cs", "MainForm", "Gizmox.WebGUI.Forms", "Form", out strDir));
            string strCode = File.ReadAllText(Path.Combine(strDir, "MainForm.cs"));
            string strDesigner = File.ReadAllText(Path.Combine(strDir, "MainForm.Designer.cs"));
            Assert.Contains("namespace Tests.App", strCode);
            Assert.Contains("public partial class MainForm : Gizmox.WebGUI.Forms.Form", strCode);
            Assert.Contains("partial class MainForm", strDesigner);
            // A leftover "[!" in either file would mean a template placeholder was not replaced.
            Assert.DoesNotContain("[!", strCode + strDesigner);
            Directory.Delete(strDir, true);

            // The second run is in VB and inherits from the first run's form, by namespace
            // Tests.App and class MainForm. The Inherits line is expected in the designer file,
            // not in the code file.
            Assert.Equal("MyMainForm.vb", Generate("vb", "MyMainForm", "Tests.App", "MainForm", out strDir));
            strCode = File.ReadAllText(Path.Combine(strDir, "MyMainForm.vb"));
            strDesigner = File.ReadAllText(Path.Combine(strDir, "MyMainForm.Designer.vb"));
            Assert.Contains("Public Class MyMainForm", strCode);
            Assert.Contains("Inherits Tests.App.MainForm", strDesigner);
            Directory.Delete(strDir, true);
        }

        [Fact]
        public void FieldTemplatesAreHeldByTheirFile()
        {
            InheritedTemplate objTemplate = new InheritedTemplate();
            FiledTemplate objField = new FiledTemplate(objTemplate);
            objTemplate.Fields.Add(objField);
            // Fields is indexed by the field's CodeElementKey and must return the very instance
            // that was added.
            Assert.Same(objField, objTemplate.Fields[objField.CodeElementKey]);
        }
    }
}
