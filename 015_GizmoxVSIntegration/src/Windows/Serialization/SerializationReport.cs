/*
 * Builds a browsable HTML report of serialization problems in a solution tree and shows it in a
 * dialog. Generate first walks the solution, assembly, namespace and type nodes. It collects each
 * non-valid type with its exception records, plus maps from a type to the fields and derived types
 * that refer to it. It then writes PNG images, an index page and one page per collected type into
 * a new temp directory. The three dictionaries are shared state: page writers read them to decide
 * which names become links and what counts to print, and some writing helpers call back into the
 * collection step. Show opens the index only after Generate has set its path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;
using System.Xml;
using System.Drawing;
using Gizmox.VSIntegration.Windows.Serialization.UI;

namespace Gizmox.VSIntegration.Windows.Serialization
{
    /// <summary>
    /// Holds per-run state between Generate and Show; Generate replaces the collections on each
    /// call, so an instance keeps only the data of its latest run.
    /// </summary>
    public class SerializationReport
    {
        #region Private Members

        /// <summary>
        /// Keys are the non-valid types reached by the walk, each mapped to its exception records.
        /// A key here means the type gets its own page and is rendered as a link. Membership also
        /// stops the walk from processing a type twice.
        /// </summary>
        private Dictionary<TypeNode, List<ElementRecord>> mobjTypeGrouping = null;
        /// <summary>
        /// Keyed by a field's type, not by the type that owns the field; the fields come from
        /// exception records of walked types. They become "field" entries under Referencing Types
        /// and add to the printed reference count.
        /// </summary>
        private Dictionary<TypeNode, List<FieldNode>> mobjTypeFieldReferences = null;
        /// <summary>
        /// Maps a type to the derived types met while walking it; these become "type" entries under
        /// Referencing Types on that type's page.
        /// </summary>
        private Dictionary<TypeNode, List<TypeNode>> mobjTypeTypeReferences = null;
        /// <summary>
        /// Root of the walk, set from the window for one run and cleared afterwards, like the
        /// solution name and both image lists.
        /// </summary>
        private SolutionNode mobjSolutionNode = null;
        private string mstrSolutionName = null;
        /// <summary>
        /// Path of the index page; it stays null until the index file is started, which is the
        /// condition Show checks.
        /// </summary>
        private string mstrReportFile = null;

        /// <summary>
        /// Image list keys name both the PNG files written to the report directory and the img src
        /// values, so icons resolve relative to each page.
        /// </summary>
        private ImageList mobjStateImages = null;
        private ImageList mobjIconImages = null;
        #endregion

        #region GenerateReport
        /// <summary>
        /// Generate the serialization report files, by invoking a
        /// recursive method to collect all information,
        /// and then generating all the files, into a unique
        /// directory.
        /// The direcotry will not be deleted.
        /// Only one report can exist in a single temp directory.
        /// </summary>
        /// <param name="objWindow"></param>
        internal void Generate(SerializationWindow objWindow)
        {
            mobjSolutionNode = objWindow.Solution;
            mstrSolutionName = objWindow.SolutionName;
            mobjStateImages = objWindow.StateImages;
            mobjIconImages = objWindow.IconsImages;
            // Fresh dictionaries each run keep an earlier run's types out. The report path is
            // reset so that Show does nothing if this run fails before the index is started.
            mobjTypeFieldReferences = new Dictionary<TypeNode, List<FieldNode>>();
            mobjTypeGrouping = new Dictionary<TypeNode, List<ElementRecord>>();
            mobjTypeTypeReferences = new Dictionary<TypeNode, List<TypeNode>>();
            mstrReportFile = null;
            SerializationWindow.SetStatus("Generating report data...");
            // Any exception from collection or writing ends the run with only its message shown in
            // a box; files already written stay in the directory.
            try
            {
                GenerateReportData();
                SerializationWindow.SetStatus("Writing report...");
                GenerateFiles();
            }
            catch (Exception objExecption)
            {
                MessageBox.Show(objExecption.Message);
            }

            // Only the inputs taken from the window are released; the dictionaries and report path
            // are kept so Show can still use them.
            mobjSolutionNode = null;
            mstrSolutionName = null;
            mobjStateImages = null;
            mobjIconImages = null;
        }

        /// <summary>
        /// Generate all the files.
        /// </summary>
        private void GenerateFiles()
        {
            // The "P" format puts the GUID in parentheses, giving each run a fresh folder directly
            // under the user temp path; nothing here deletes it.
            SerializationWindow.SetStatus("Creating a temp directory...");
            //Get a valid unique directory name
            string strReportDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("P"));
            Directory.CreateDirectory(strReportDirectory);
            // Images and the index are written before the type pages; the index lists only the
            // types collected by that point.
            GenerateReportImageFiles(strReportDirectory);
            GenerateReportIndexFile(strReportDirectory);
            // Keys are copied because writing a page can run GenerateReportData through
            // WriteTypeBaseBase or WriteTypeBaseDerived, which may add keys to mobjTypeGrouping
            // while this loop runs; enumerating the dictionary itself would then throw. Types
            // added that way are not in the copy and get no page in this run.
            List<TypeNode> lstReflectedTypes = new List<TypeNode>(mobjTypeGrouping.Keys);
            foreach (TypeNode objReflectedType in lstReflectedTypes)
            {
                GenerateReportTypeFile(strReportDirectory, objReflectedType);
            }
            SerializationWindow.SetStatus();
        }

        /// <summary>
        /// Generate embeded html for each reflected type.
        /// One type per html file.
        /// </summary>
        /// <param name="strReportDirectory"></param>
        /// <param name="objReflectedType"></param>
        private void GenerateReportTypeFile(string strReportDirectory, TypeNode objReflectedType)
        {
            // Declared outside the try so the finally block can reach a writer left open when
            // writing stops midway.
            XmlTextWriter objXmlWriter = null;
            try
            {
                // The name comes from the full type name, e.g. MyApp.Orders.Invoice gives
                // "TypeReport.MyApp.Orders.Invoice.htm", the same name WriteTypeReference uses for
                // hrefs, so links match the files.
                string strReportFile = Path.Combine(
                    strReportDirectory,
                    GetUniqueTypeFileName(objReflectedType));
                objXmlWriter = new XmlTextWriter(strReportFile, Encoding.UTF8);
                objXmlWriter.WriteStartElement("html");
                objXmlWriter.WriteStartElement("head");
                objXmlWriter.WriteElementString("title", string.Format("Serialization Report - ({0})", objReflectedType.Type.FullName));
                objXmlWriter.WriteEndElement();
                objXmlWriter.WriteStartElement("body");
                objXmlWriter.WriteStartElement("table");
                objXmlWriter.WriteStartElement("tr");
                objXmlWriter.WriteStartElement("th");
                objXmlWriter.WriteAttributeString("align", "left");
                objXmlWriter.WriteAttributeString("id", objReflectedType.Type.FullName);
                WriteImage(objXmlWriter, GetStateImageFileName(objReflectedType.StateIcon));
                WriteImage(objXmlWriter, GetIconImageFileName(objReflectedType.Icon));
                objXmlWriter.WriteValue(objReflectedType.Type.FullName);
                // The count follows the name with no separator, e.g. "MyApp.Invoice(5
                // References)".
                WriteTypeReferenceCount(objXmlWriter, objReflectedType);
                objXmlWriter.WriteEndElement();
                objXmlWriter.WriteEndElement();

                // The indexer is used instead of TryGetValue because each type passed here was
                // taken from mobjTypeGrouping's keys.
                List<ElementRecord> lstReflectedTypeExceptions = mobjTypeGrouping[objReflectedType];
                objXmlWriter.WriteStartElement("tr");
                objXmlWriter.WriteStartElement("th");
                objXmlWriter.WriteAttributeString("align", "left");
                objXmlWriter.WriteValue("Exceptions");
                objXmlWriter.WriteEndElement();
                objXmlWriter.WriteEndElement();

                objXmlWriter.WriteStartElement("tr");
                objXmlWriter.WriteStartElement("td");
                objXmlWriter.WriteStartElement("ul");
                foreach (ElementRecord objReflectedTypeExceptionTypeNode in lstReflectedTypeExceptions)
                {
                    objXmlWriter.WriteStartElement("li");
                    WriteImage(objXmlWriter, GetStateImageFileName(objReflectedTypeExceptionTypeNode.ElementNode.StateIcon));
                    WriteImage(objXmlWriter, GetIconImageFileName(objReflectedTypeExceptionTypeNode.ElementNode.Icon));
                    objXmlWriter.WriteString(" ");
                    // Each record writes its own message and receives this report, so it can call
                    // back into the internal WriteTypeReference and WriteImage helpers to produce
                    // links and icons.
                    objReflectedTypeExceptionTypeNode.WriteReportMessage(this, objXmlWriter);
                    objXmlWriter.WriteEndElement();
                }
                objXmlWriter.WriteEndElement();
                objXmlWriter.WriteEndElement();
                objXmlWriter.WriteEndElement();

                // Base and derived sections are skipped for sealed types. For other types they
                // appear only when HasBaseTypes or HasDerivedTypes with true returns true.
                if (!objReflectedType.Type.IsSealed)
                {
                    if (objReflectedType.HasBaseTypes(true))
                    {
                        //Insert Base Types
                        objXmlWriter.WriteStartElement("tr");
                        objXmlWriter.WriteStartElement("th");
                        objXmlWriter.WriteAttributeString("align", "left");
                        objXmlWriter.WriteValue("Base Types");
                        objXmlWriter.WriteEndElement();
                        objXmlWriter.WriteEndElement();
                        objXmlWriter.WriteStartElement("tr");
                        objXmlWriter.WriteStartElement("td");
                        objXmlWriter.WriteStartElement("ul");
                        // Lists each resolvable base type and also runs collection on it, which
                        // can add keys to mobjTypeGrouping while pages are being written.
                        WriteTypeBaseBase(objXmlWriter, objReflectedType);
                        objXmlWriter.WriteEndElement();
                        objXmlWriter.WriteEndElement();
                        objXmlWriter.WriteEndElement();
                    }
                }

                if (!objReflectedType.Type.IsSealed)
                {
                    if(objReflectedType.HasDerivedTypes(true))
                    {
                        //Insert Derived Types
                        objXmlWriter.WriteStartElement("tr");
                        objXmlWriter.WriteStartElement("th");
                        objXmlWriter.WriteAttributeString("align", "left");
                        objXmlWriter.WriteValue("Derived Types");
                        objXmlWriter.WriteEndElement();
                        objXmlWriter.WriteEndElement();
                        objXmlWriter.WriteStartElement("tr");
                        objXmlWriter.WriteStartElement("td");
                        objXmlWriter.WriteStartElement("ul");
                        // Unlike the base list, only non-valid derived types are listed here.
                        WriteTypeBaseDerived(objXmlWriter, objReflectedType);
                        objXmlWriter.WriteEndElement();
                        objXmlWriter.WriteEndElement();
                        objXmlWriter.WriteEndElement();
                    }
                }

                //Insert the references
                List<FieldNode> lstFields = null;
                List<TypeNode> lstTypes = null;
                // Either lookup can leave its list null. The section appears when at least one
                // exists, with field references listed before type references.
                mobjTypeTypeReferences.TryGetValue(objReflectedType, out lstTypes);
                mobjTypeFieldReferences.TryGetValue(objReflectedType, out lstFields);
                if (lstTypes != null || lstFields != null)
                {
                    objXmlWriter.WriteStartElement("tr");
                    objXmlWriter.WriteStartElement("th");
                    objXmlWriter.WriteAttributeString("align", "left");
                    objXmlWriter.WriteValue("Referencing Types");
                    objXmlWriter.WriteEndElement();
                    objXmlWriter.WriteEndElement();
                    objXmlWriter.WriteStartElement("tr");
                    objXmlWriter.WriteStartElement("td");
                    objXmlWriter.WriteStartElement("ul");
                    if (lstFields != null)
                    {
                        foreach (FieldNode objField in lstFields)
                        {
                            objXmlWriter.WriteStartElement("li");
                            // This a element has no href of its own; a link appears inside it only
                            // when the referenced type has a page. For a field Total, the entry
                            // reads "<type name>.Total field".
                            objXmlWriter.WriteStartElement("a");
                            WriteTypeReference(objXmlWriter, objField.TypeElementNode);
                            objXmlWriter.WriteString(string.Format(".{0} field", objField.Field.Name));
                            objXmlWriter.WriteEndElement();
                            objXmlWriter.WriteEndElement();
                        }
                    }
                    if (lstTypes != null)
                    {
                        foreach (TypeNode objType in lstTypes)
                        {
                            objXmlWriter.WriteStartElement("li");
                            objXmlWriter.WriteStartElement("a");
                            WriteTypeReference(objXmlWriter, objType);
                            objXmlWriter.WriteString(" type");
                            objXmlWriter.WriteEndElement();
                            objXmlWriter.WriteEndElement();
                        }
                    }
                    objXmlWriter.WriteEndElement();
                    objXmlWriter.WriteEndElement();
                    objXmlWriter.WriteEndElement();
                }

                // Closes the table. The top link and a line break follow inside body before body
                // and html are closed.
                objXmlWriter.WriteEndElement();

                WriteTopReference(objXmlWriter);

                objXmlWriter.WriteElementString("br", string.Empty);

                objXmlWriter.WriteEndElement();
                objXmlWriter.WriteEndElement();

                // On the normal path the writer is flushed and closed here and then nulled, so the
                // finally block does not close it again.
                objXmlWriter.Flush();
                objXmlWriter.Close();
                objXmlWriter = null;
            }
            catch
            {
            }
            finally
            {
                // If writing threw, the empty catch has absorbed the exception, and the partial
                // page is flushed and closed here. The caller's loop then goes on to the remaining
                // types.
                if (objXmlWriter != null)
                {
                    objXmlWriter.Flush();
                    objXmlWriter.Close();
                }
            }
        }

        /// <summary>
        /// Create the Report.htm file,
        /// which summerizes the report
        /// into different links of
        /// reflected types.
        /// </summary>
        /// <param name="strReportDirectory"></param>
        private void GenerateReportIndexFile(string strReportDirectory)
        {
            //Create the Report.htm file.
            mstrReportFile = Path.Combine(strReportDirectory, "Report.htm");
            // The path was stored in the field before this writer opens. There is no try/finally
            // here, so an exception propagates to Generate's handler.
            XmlTextWriter objXmlWriter = new XmlTextWriter(mstrReportFile, Encoding.UTF8);
            objXmlWriter.WriteStartElement("html");
            objXmlWriter.WriteStartElement("head");
            objXmlWriter.WriteElementString("title", "Serialization Report");

            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteStartElement("body");
            objXmlWriter.WriteStartElement("h1");
            objXmlWriter.WriteAttributeString("id", "reporttop");
            objXmlWriter.WriteValue(string.Format("Serialization Report for {0} solution.", mstrSolutionName));
            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteStartElement("table");
            objXmlWriter.WriteStartElement("tr");
            objXmlWriter.WriteStartElement("th");
            objXmlWriter.WriteAttributeString("align", "left");
            objXmlWriter.WriteValue("Table Of Content");
            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteStartElement("tr");
            objXmlWriter.WriteStartElement("td");
            objXmlWriter.WriteStartElement("ul");
            // The table of contents filters on LocalState, while collection filtered on State. A
            // type collected because its State is non-valid but whose LocalState is Valid gets a
            // page but no entry here. Each entry shows icons, a link and a reference count.
            foreach (TypeNode objReflectedType in mobjTypeGrouping.Keys)
            {
                if (objReflectedType.LocalState != ElementState.Valid)
                {
                    objXmlWriter.WriteStartElement("li");
                    WriteTypeReference(objXmlWriter, objReflectedType, true, true);
                    objXmlWriter.WriteEndElement();
                }
            }
            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteElementString("br", string.Empty);
            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteEndElement();

            objXmlWriter.Flush();
            objXmlWriter.Close();
        }

        private void GenerateReportImageFiles(string strReportDirectory)
        {
            // Saves each image under its list key, e.g. key "Class" gives icon.Class.png, matching
            // the names built by GetIconImageFileName and GetStateImageFileName. A null image is
            // skipped, leaving no file for that key.
            SerializationWindow.SetStatus("Generating icons...");
            //Write all icon and state images
            foreach (string strKey in mobjIconImages.Images.Keys)
            {
                Image objImage = mobjIconImages.Images[strKey];
                if (objImage != null)
                {
                    objImage.Save(Path.Combine(strReportDirectory, string.Format("icon.{0}.png", strKey)), System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            foreach (string strKey in mobjStateImages.Images.Keys)
            {
                Image objImage = mobjStateImages.Images[strKey];
                if (objImage != null)
                {
                    objImage.Save(Path.Combine(strReportDirectory, string.Format("state.{0}.png", strKey)), System.Drawing.Imaging.ImageFormat.Png);
                }
            }
        }
        #endregion

        #region GenerateReportData
        /// <summary>
        /// Only AssemblyNode children of the solution are followed, then NamespaceNode children,
        /// then nodes that TryGetTypeNode resolves to a type; any other node kind is ignored at
        /// each level.
        /// </summary>
        private void GenerateReportData()
        {
            foreach (ElementNode objElementNode in mobjSolutionNode.Nodes)
            {
                AssemblyNode objAssemblyNode = objElementNode as AssemblyNode;
                if (objAssemblyNode != null)
                {
                    GenerateReportData(objAssemblyNode);
                }
            }
        }

        private void GenerateReportData(AssemblyNode objAssemblyNode)
        {
            foreach (ElementNode objElementNode in objAssemblyNode.Nodes)
            {
                NamespaceNode objNamespaceNode = objElementNode as NamespaceNode;
                if (objNamespaceNode != null)
                {
                    GenerateReportData(objNamespaceNode);
                }
            }
        }

        private void GenerateReportData(NamespaceNode objNamespaceNode)
        {
            foreach (ElementNode objElementNode in objNamespaceNode.Nodes)
            {
                TypeNode objTypeNode = TypeNode.TryGetTypeNode(objElementNode);
                if (objTypeNode != null)
                {
                    GenerateReportData(objTypeNode);
                }
            }
        }

        /// <summary>
        /// Valid types are not recorded at all. A non-valid type is recorded once with its
        /// exception records. If it is not locked, the walk then follows the types of fields named
        /// in those records, its base types and its derived types. Recursion ends because each type
        /// enters mobjTypeGrouping before any recursive call, so a cycle meets the TryGetValue
        /// check and returns.
        /// </summary>
        private void GenerateReportData(TypeNode objTypeNode)
        {
            if (objTypeNode.State != ElementState.Valid)
            {
                // Check that we did not run yet on this type, 
                // In the case of nested types this might happen.
                List<ElementRecord> lstElementRecords;
                if (!mobjTypeGrouping.TryGetValue(objTypeNode, out lstElementRecords))
                {
                    // Added before any recursion so that a cycle back to this type finds the key
                    // and returns.
                    mobjTypeGrouping[objTypeNode] = lstElementRecords = new List<ElementRecord>();
                    ElementRecord[] arrExceptions = objTypeNode.Exceptions;
                    lstElementRecords.AddRange(arrExceptions);
                    // Locked types keep their exception records, but their references are not
                    // followed.
                    if (!objTypeNode.IsLocked)
                    {
                        //including locked types,
                        //may cause an infinit recursive run.

                        foreach (ElementRecord objElementRecord in arrExceptions)
                        {
                            FieldNode objFieldNode = objElementRecord.ElementNode as FieldNode;
                            if (objFieldNode != null)
                            {
                                ReferenceNode objReferenceNode = objFieldNode.FieldTypeNode;
                                if (objReferenceNode != null)
                                {
                                    TypeNode objFieldTypeNode = objReferenceNode.ReferencedNode as TypeNode;
                                    List<FieldNode> lstFields = null;
                                    // Keyed by the field's type, so the page for that type later
                                    // lists this field among the things referring to it.
                                    if (!mobjTypeFieldReferences.TryGetValue(objFieldTypeNode, out lstFields))
                                    {
                                        mobjTypeFieldReferences[objFieldTypeNode] = lstFields = new List<FieldNode>();
                                    }
                                    // Adding each field only once keeps the list free of
                                    // duplicates. Recursion runs only for a newly added field, and
                                    // it returns at once if the field type is already grouped.
                                    if (!lstFields.Contains(objFieldNode))
                                    {
                                        lstFields.Add(objFieldNode);
                                        GenerateReportData(objFieldTypeNode);
                                    }
                                }
                            }
                        }

                        // Base types are walked but not recorded as references of this type.
                        foreach (ElementNode objElementNode in objTypeNode.BaseTypesFolderNode.Nodes)
                        {
                            TypeNode objBaseTypeNode = TypeNode.TryGetTypeNode(objElementNode);
                            if (objBaseTypeNode != null)
                            {
                                GenerateReportData(objBaseTypeNode);
                            }
                        }

                        // Each derived type is recorded under objTypeNode before it is walked,
                        // whether or not it is valid. A valid derived type is therefore listed as
                        // a referencing type but gets no page and is shown as plain text.
                        foreach (ElementNode objElementNode in objTypeNode.DerivedTypesFolderNode.Nodes)
                        {
                            TypeNode objDerivedTypeNode = TypeNode.TryGetTypeNode(objElementNode);
                            if (objDerivedTypeNode != null)
                            {
                                List<TypeNode> lstTypes = null;
                                if (!mobjTypeTypeReferences.TryGetValue(objTypeNode, out lstTypes))
                                {
                                    mobjTypeTypeReferences[objTypeNode] = lstTypes = new List<TypeNode>();
                                }
                                if (!lstTypes.Contains(objDerivedTypeNode))
                                {
                                    lstTypes.Add(objDerivedTypeNode);
                                }
                                GenerateReportData(objDerivedTypeNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one list item per resolvable base type, valid or not, and runs collection on
        /// each; returns whether any item was written.
        /// </summary>
        private bool WriteTypeBaseBase(XmlTextWriter objXmlWriter, TypeNode objReflectedType)
        {
            bool blnWroteItems = false;
            foreach (ElementNode objElementNode in objReflectedType.BaseTypesFolderNode.Nodes)
            {
                TypeNode objBaseTypeNode = TypeNode.TryGetTypeNode(objElementNode);
                if (objBaseTypeNode != null)
                {
                    objXmlWriter.WriteStartElement("li");
                    WriteTypeReference(objXmlWriter, objBaseTypeNode);
                    objXmlWriter.WriteEndElement();
                    GenerateReportData(objBaseTypeNode);
                    blnWroteItems = true;
                }
            }
            return blnWroteItems;
        }

        /// <summary>
        /// Works like WriteTypeBaseBase but skips valid derived types, both in the list and in the
        /// collection call.
        /// </summary>
        private bool WriteTypeBaseDerived(XmlTextWriter objXmlWriter, TypeNode objReflectedType)
        {
            bool blnWroteItems = false;
            foreach (ElementNode objElementNode in objReflectedType.DerivedTypesFolderNode.Nodes)
            {
                TypeNode objDerivedTypeNode = TypeNode.TryGetTypeNode(objElementNode);
                if (objDerivedTypeNode != null)
                {
                    if (objDerivedTypeNode.State != ElementState.Valid)
                    {
                        objXmlWriter.WriteStartElement("li");
                        WriteTypeReference(objXmlWriter, objDerivedTypeNode);
                        objXmlWriter.WriteEndElement();
                        GenerateReportData(objDerivedTypeNode);
                        blnWroteItems = true;
                    }
                }
            }
            return blnWroteItems;
        }

        /// <summary>
        /// Links back to the index page; the relative href works because all pages sit in the same
        /// report directory.
        /// </summary>
        private void WriteTopReference(XmlTextWriter objXmlWriter)
        {
            objXmlWriter.WriteStartElement("div");
            objXmlWriter.WriteStartElement("a");
            objXmlWriter.WriteAttributeString("href", "Report.htm");
            objXmlWriter.WriteValue("top");
            objXmlWriter.WriteEndElement();
            objXmlWriter.WriteEndElement();
        }

        public void WriteTypeReference(XmlTextWriter objXmlWriter, TypeNode objTypeNode)
        {
            WriteTypeReference(objXmlWriter, objTypeNode, true, false);
        }

        /// <summary>
        /// Writes icons first, then the full name, as a link only when the type has a page and as
        /// plain text otherwise. It can add a space and the reference count, as the index does.
        /// </summary>
        private void WriteTypeReference(XmlTextWriter objXmlWriter, TypeNode objTypeNode, bool blnWriteIcons, bool blnWriteReferenceCount)
        {
            if (blnWriteIcons)
            {
                WriteImage(objXmlWriter, GetStateImageFileName(objTypeNode.StateIcon));
                WriteImage(objXmlWriter, GetIconImageFileName(objTypeNode.Icon));
                objXmlWriter.WriteString(" ");
            }
               
            if (mobjTypeGrouping.ContainsKey(objTypeNode))
            {
                //Write the type reference as well as its name
                objXmlWriter.WriteStartElement("a");
                objXmlWriter.WriteAttributeString("href", GetUniqueTypeFileName(objTypeNode));
                objXmlWriter.WriteValue(objTypeNode.Type.FullName);
                objXmlWriter.WriteEndElement();
            }
            else
            {
                objXmlWriter.WriteString(objTypeNode.Type.FullName);
            }

            if (blnWriteReferenceCount)
            {
                objXmlWriter.WriteString(" ");
                WriteTypeReferenceCount(objXmlWriter, objTypeNode);
            }
        }

        /// <summary>
        /// The count is the recorded field references plus the node's DerivedTypesCount; e.g. 2
        /// fields and 3 derived types print "(5 References)". The derived part comes from the node,
        /// not from mobjTypeTypeReferences.
        /// </summary>
        internal void WriteTypeReferenceCount(XmlTextWriter objXmlWriter, TypeNode objTypeNode)
        {
            //Count the field references and the derived types
            int intRefCount = 0;
            List<FieldNode> lstFieldRefs = new List<FieldNode>();
            // TryGetValue replaces the initial list and sets it to null when the type is absent,
            // so Count is read only on success.
            if (mobjTypeFieldReferences.TryGetValue(objTypeNode, out lstFieldRefs))
            {
                intRefCount += lstFieldRefs.Count;
            }
            intRefCount += objTypeNode.DerivedTypesCount;
            objXmlWriter.WriteString(string.Format("({0} References)", intRefCount));
        }

        internal void WriteTypeReference(XmlTextWriter objXmlWriter, TypeNode objTypeNode, bool blnWriteIcons)
        {
            WriteTypeReference(objXmlWriter, objTypeNode, blnWriteIcons, false);
        }

        /// <summary>
        /// Writes an empty img element whose src is the given file name, relative to the page's
        /// directory.
        /// </summary>
        internal void WriteImage(XmlTextWriter objXmlWriter, string strImage)
        {
            objXmlWriter.WriteStartElement("img");
            objXmlWriter.WriteAttributeString("src", strImage);
            objXmlWriter.WriteEndElement();
        }
        #endregion

        #region Util
        /// <summary>
        /// File names of type pages and the hrefs pointing at them both come from here, so the two
        /// stay in step.
        /// </summary>
        private string GetUniqueTypeFileName(TypeNode objTypeNode)
        {
            return string.Format("TypeReport.{0}.htm", objTypeNode.Type.FullName);
        }

        internal string GetIconImageFileName(string strIcon)
        {
            return string.Format("icon.{0}.png", strIcon);
        }

        internal string GetStateImageFileName(string strStateIcon)
        {
            return string.Format("state.{0}.png", strStateIcon);
        }
        #endregion

        #region PublicMethods
        /// <summary>
        /// Shows the index modally; it does nothing when no run has started the index file.
        /// </summary>
        internal void Show()
        {
            if (!string.IsNullOrEmpty(mstrReportFile))
            {
                SerializationReportForm frmReport = new SerializationReportForm(mstrReportFile);
                frmReport.ShowDialog();
            }
        }
        #endregion PublicMethods
    }
}
