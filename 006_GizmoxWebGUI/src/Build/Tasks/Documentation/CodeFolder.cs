namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Text;

    /// <summary>
    /// Represnets a code folder.
    /// This is a simple reflector tool for code.
    /// </summary>
    public class CodeFolder : CodeItem
    {
        #region MemberVariables
        CodeFolder[] mobjFolders = null;
        CodeFile[] mobjCodeFiles = null;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the CodeFolder class.
        /// </summary>
        /// <param name="objFolder"></param>
        internal CodeFolder(object objFolder, IReflectorConsole objConsole, IReflectorStorage objStorage)
            : base(objFolder, objConsole, objStorage)
        {
            
        }

        public static CodeFolder Create(object objFolder, IReflectorConsole objConsole, IReflectorStorage objStorage)
        {
            return new CodeFolder(objFolder, objConsole, objStorage);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Built again on every read; it holds the members of this folder's own files only, not
        /// those of sub folders.
        /// </summary>
        public CodeMember[] Members
        {
            get
            {
                List<CodeMember> objCodeMembers = new List<CodeMember>();
                foreach (CodeFile objCodeFile in this.Files)
                {
                    objCodeMembers.AddRange(objCodeFile.Members);
                }
                return objCodeMembers.ToArray();
            }
        }
        
        /// <summary>
        /// Gets the direct sub folders if any.
        /// </summary>
        public CodeFolder[] Folders
        {
            get
            {
                //Check if already loaded
                if (this.mobjFolders == null)
                {
                    List<CodeFolder> arrFolders = new List<CodeFolder>();
                    // Sub folders are listed once and cached; later changes on storage are not
                    // seen by this instance.
                    foreach (string objFolder in this.Storage.GetFolders(this.FullPath))
                    {
                        arrFolders.Add(new CodeFolder(objFolder, this.Console, this.Storage));
                    }
                    this.mobjFolders = arrFolders.ToArray();
                }
                return this.mobjFolders;
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Dumps the code into an xml.
        /// This xml will be later used with xslt for displaying.
        /// </summary>
        /// <param name="strPath"></param>
        public void Dump(string strPath)
        {
            //Create Xml writer
            XmlTextWriter objWriter = new XmlTextWriter(strPath, Encoding.UTF8);

            // The writer is closed in finally, so the file handle is released even if dumping a
            // folder or file throws.
            try
            {
                //Define document as indenting (Will increase the doc size...)
                objWriter.Formatting = Formatting.Indented;

                //Write document start
                objWriter.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");

                //Dump folder
                this.Dump(objWriter);

                //flush all data into disc
                objWriter.Flush();
            }
            finally
            {
                //close writer and disc
                objWriter.Close();
            }
        }

        /// <summary>
        /// Dumps the code into an xml.
        /// This xml will be later used with xslt for displaying.
        /// </summary>
        /// <param name="objWriter"></param>
        internal void Dump(XmlTextWriter objWriter)
        {
            //Write folder start
            objWriter.WriteStartElement("folder");
            objWriter.WriteAttributeString("name", this.Name);
            
            //Enumerate sub folders first
            foreach (CodeFolder objFolder in this.Folders)
            {
                // Sub folders are written before files, so in the XML each folder's child folders
                // come ahead of its files.
                objFolder.Dump(objWriter);
            }
            //Enumerate sub files
            foreach (CodeFile objCodeFile in this.Files)
            {
                objCodeFile.Dump(objWriter);
            }
            //Close folder node
            objWriter.WriteEndElement();
        }

        /// <summary>
        /// Gets the direct code files if any.
        /// </summary>
        public CodeFile[] Files
        {
            get
            {
                //Check if already loaded
                if (this.mobjCodeFiles == null)
                {
                    List<CodeFile> arrCodeFiles = new List<CodeFile>();
                    // Files that CodeFile.Create turns down return null and are left out, so only
                    // recognised files are counted, dumped or compiled.
                    foreach (object objFile in this.Storage.GetFiles(this.Item))
                    {
                        CodeFile objCodeFile = CodeFile.Create(objFile, this.Console, this.Storage);
                        if (objCodeFile != null)
                        {
                            arrCodeFiles.Add(objCodeFile);
                        }
                    }
                    this.mobjCodeFiles = arrCodeFiles.ToArray();
                }
                return this.mobjCodeFiles;
            }
        }

        /// <summary>
        /// Overrides default to String to return information on this object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Folder:{0}", this.Storage.GetFileName(Item));
        }
        #endregion

        /// <summary>
        /// Gets the precise code line count for this node.
        /// </summary>
        protected override int GetCodeLines()
        {
            //Log
            this.Console.WriteInfo(string.Format("Counting code lines for '{0}' folder.", this.Name), this.FullPath, 0);
            
            //initialize count
            int intCount = 0;
            // Counts recurse through every sub folder, and "bin" and "obj" are included here even
            // though they are skipped for documentation.
            foreach (CodeFolder objFolder in this.Folders)
            {
                intCount += objFolder.CodeLines;
            }
            foreach (CodeFile objFile in this.Files)
            {
                intCount += objFile.CodeLines;
            }
            //Return
            return intCount;
        }

        /// <summary>
        /// Determines if this folder is relvant for documentation.
        /// If no code items exits in this folder this folder is not relevant.
        /// </summary>
        internal bool IsDocumentationRelated
        {
            get
            {
                //Ignore these folders
                switch (this.Name)
                {
                    // Build output folders are never documentation related, whatever they contain.
                    case "bin":
                    case "obj":
                        return false;

                }
                // Files are checked before sub folders, so a match in this folder avoids walking
                // the tree below it.
                foreach (CodeFile objFile in this.Files)
                {
                    if (objFile.IsDocumentationRelated)
                    {
                        return true;
                    }
                }
                foreach (CodeFolder objFolder in this.Folders)
                {
                    if (objFolder.IsDocumentationRelated)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// compiles all sub files.
        /// </summary>
        public override bool Compile()
        {
            bool blnResult = true;

            foreach (CodeFile objFile in this.Files)
            {
                // Uses &= rather than &&, so every file is still compiled after one fails; the
                // result is true only if all succeed, and also true when there are no files.
                blnResult &= objFile.Compile();
            }
            return blnResult;
        }
    }
}
