/*
 * Wraps one existing file and offers in-place text replacement, regex search, copy, move, rename
 * and delete on it. Every public action first calls CheckStatus, which throws unless the file is
 * still set and exists and every string argument given is non-empty. The text methods reread the
 * whole file into mobjFileContent on each call, so that field only holds what the last call read
 * or edited. Copy, move and rename all go through InternalCopy, which turns a folder target into a
 * file path and requires the same extension.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using FileAttributes = System.IO.FileAttributes;

namespace Gizmox.WebGUI.Deployment.FileManipulation
{
    public class FileElement : IDisposable
    {
        private FileInfo mobjFileInfo;
        private StringBuilder mobjFileContent;

        public FileElement(string strFilePath)
        {
            mobjFileInfo = new FileInfo(strFilePath);

            // A missing path fails at construction, so an instance starts out pointing at a file
            // that existed at that moment.
            if (!mobjFileInfo.Exists)
            {
                mobjFileInfo = null;
                throw new Exception("Invalid file path has beed inputed.");
            }
        }

        //Destructor
        ~FileElement()
        {
            this.Dispose();
        }

        public void ReplaceText(string strOldValue, string strNewValue)
        {
            CheckStatus("old text value", strOldValue);

            mobjFileContent = new StringBuilder();
            FileStream objFS = mobjFileInfo.OpenRead();

            // Each byte becomes one char in the range 0–255 with no decoding, so multi-byte text
            // is searched and replaced byte by byte.
            byte[] arrByValues = new byte[objFS.Length];
            objFS.Read(arrByValues, 0, (int)objFS.Length);

            for (int intIdx = 0; intIdx < objFS.Length; intIdx++)
            {
                mobjFileContent.Append((char)arrByValues[intIdx]);
            }

            objFS.Close();
            objFS.Dispose();

            mobjFileContent = mobjFileContent.Replace(strOldValue, strNewValue);
            byte[] arrByteContent = new byte[mobjFileContent.Length];

            for (int intIdx = 0; intIdx < mobjFileContent.Length; intIdx++)
            {
                // Convert.ToByte throws an OverflowException for any char above 255, so
                // strNewValue must stay within that range.
                arrByteContent[intIdx] = Convert.ToByte(mobjFileContent[intIdx]);
            }

            string strFilePath = mobjFileInfo.FullName;
            // The file is deleted and recreated before writing, so shorter new content is not
            // followed by old trailing bytes.
            mobjFileInfo.Delete();
            mobjFileInfo = new FileInfo(strFilePath);

            FileStream objFSWrite = mobjFileInfo.OpenWrite();
            objFSWrite.Write(arrByteContent, 0, arrByteContent.Length);
            objFSWrite.Close();
            objFSWrite.Dispose();
        }

        public void RegExReplaceText(string strOldPattern, string strOldInnerPattern, string strNewValue)
        {
            CheckStatus("old text RegEx pattern", strOldPattern, strOldInnerPattern);

            mobjFileContent = new StringBuilder();
            StreamReader objSR = mobjFileInfo.OpenText();

            mobjFileContent.Append(objSR.ReadToEnd());

            objSR.Close();
            objSR.Dispose();

            // When the outer pattern does not match, nothing is written and the file is left
            // untouched.
            if (Regex.IsMatch(mobjFileContent.ToString(), strOldPattern, RegexOptions.IgnoreCase))
            {
                MatchCollection objPatterns = Regex.Matches(mobjFileContent.ToString(), strOldPattern, RegexOptions.IgnoreCase);
                String strReplacementValue;

                foreach (Match objMatch in objPatterns)
                {
                    // Inside each outer match, the first inner match is taken with its surrounding
                    // double quotes trimmed, and that text is replaced by strNewValue. Every copy
                    // of the whole outer match in the content is then swapped, not only this one.
                    // Example: outer match 'src="a.js"', inner match '"a.js"' and new value 'b.js'
                    // give 'src="b.js"'.
                    if (Regex.IsMatch(objMatch.Value, strOldInnerPattern, RegexOptions.IgnoreCase))
                    {
                        string strOld = objMatch.Value;
                        string strMatchVal = Regex.Match(objMatch.Value, strOldInnerPattern, RegexOptions.IgnoreCase).Value;

                        strReplacementValue = strOld.Replace(strMatchVal.Trim('"'), strNewValue);

                        mobjFileContent = mobjFileContent.Replace(objMatch.Value, strReplacementValue);
                    }
                }

                FileStream objfs = mobjFileInfo.OpenWrite();
                // Content read as text is written back as UTF-8, whatever encoding the file had
                // before.
                byte[] arrByteContent = Encoding.UTF8.GetBytes(mobjFileContent.ToString());

                objfs.Write(arrByteContent, 0, arrByteContent.Length);
                // OpenWrite does not truncate, so SetLength cuts off old bytes left beyond the end
                // of shorter new content.
                objfs.SetLength(arrByteContent.Length);

                objfs.Close();
                objfs.Dispose();
            }
        }

        public Match RegExMatch(string strPattern)
        {
            CheckStatus("RegEx pattern", strPattern);

            mobjFileContent = new StringBuilder();
            StreamReader objSR = mobjFileInfo.OpenText();

            mobjFileContent.Append(objSR.ReadToEnd());

            objSR.Close();
            objSR.Dispose();

            if (Regex.IsMatch(mobjFileContent.ToString(), strPattern, RegexOptions.IgnoreCase))
            {
                return Regex.Match(mobjFileContent.ToString(), strPattern, RegexOptions.IgnoreCase);
            }

            // No match is reported as null rather than as an unsuccessful Match, so callers must
            // check for null.
            return null;
        }

        public MatchCollection RegExMatches(string strPattern)
        {
            CheckStatus("RegEx pattern", strPattern);

            mobjFileContent = new StringBuilder();
            using (StreamReader objSR = mobjFileInfo.OpenText())
            {
                mobjFileContent.Append(objSR.ReadToEnd());

                objSR.Close();
                objSR.Dispose();
            }

            if (Regex.IsMatch(mobjFileContent.ToString(), strPattern, RegexOptions.IgnoreCase))
            {
                return Regex.Matches(mobjFileContent.ToString(), strPattern, RegexOptions.IgnoreCase);
            }

            // As in RegExMatch, null means no match rather than an empty collection.
            return null;
        }

        public void CopyTo(string strNewFilePath)
        {
            CheckStatus("new file path", strNewFilePath);

            this.InternalCopy(strNewFilePath);
        }

        public void MoveTo(string strNewFilePath)
        {
            CheckStatus("new file path", strNewFilePath);

            this.InternalCopy(strNewFilePath);

            // The original is deleted only after the copy succeeds; mobjFileInfo still refers to
            // the old path, not to the copy.
            mobjFileInfo.Delete();
        }

        public void Rename(string strNewFileName)
        {
            CheckStatus("new file name", strNewFileName);

            // The new name goes into the same folder, so a rename is a MoveTo and must keep the
            // extension.
            this.MoveTo(Path.Combine(Path.GetDirectoryName(mobjFileInfo.FullName), strNewFileName));
        }

        public void Delete()
        {
            // No strings are passed, so only the file's existence is checked and the type label is
            // never shown.
            CheckStatus(string.Empty);

            mobjFileInfo.Delete();
        }

        public void Dispose()
        {
            // After Dispose, mobjFileInfo is null, so every later action throws in CheckStatus.
            mobjFileContent = null;
            mobjFileInfo = null;
        }

        private void CheckStatus(string strType, params string[] arrStrings)
        {
            if (mobjFileInfo == null || !mobjFileInfo.Exists)
            {
                throw new Exception("Got invalid file when running action command.");
            }

            foreach (string strVal in arrStrings)
            {
                if (string.IsNullOrEmpty(strVal))
                {
                    throw new Exception(string.Format("Got an empty {0} string.", strType));
                }
            }
        }

        private FileInfo InternalCopy(string strNewFilePath)
        {
            // A target with no extension is treated as a folder: for a.txt, "C:\Out" becomes
            // "C:\Out\a.txt".
            if (string.IsNullOrEmpty(Path.GetExtension(strNewFilePath)))
            {
                strNewFilePath = Path.Combine(strNewFilePath, mobjFileInfo.Name);
            }

            if (strNewFilePath.EndsWith(@"\"))
            {
                strNewFilePath = string.Format(@"{0}\{1}", strNewFilePath, mobjFileInfo.Name);
            }
            else if (!Path.GetExtension(strNewFilePath).Equals(mobjFileInfo.Extension))
            {
                // The extension comparison is case-sensitive, so copying a.txt to "b.TXT" throws.
                throw new Exception("File extension of the new file does not match the extension of the original one");
            }

            // Any existing file at the target is overwritten.
            return mobjFileInfo.CopyTo(strNewFilePath, true);
        }
    }
}
