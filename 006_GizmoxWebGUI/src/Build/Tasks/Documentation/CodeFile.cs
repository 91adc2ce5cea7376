/*
 * Turns a stored script, style sheet or XSLT file into documentation members. The first read of
 * Members or References runs Compile, which picks a tokenizer from the extension and walks the
 * tokens. From them it builds methods, CSS classes and templates with their parameters, the raw
 * code text of each member, and a file-wide list of the names they reference. Triple-slash XML
 * comments met along the way fill a dictionary keyed by tag path, and each member, parameter and
 * the file itself take their descriptions from it, so a comment must come before what it
 * describes. A parse failure is recorded, and Dump then writes an error element instead of the
 * members.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Gizmox.WebGUI.Common.Tokens;
using Gizmox.WebGUI.Common.Tokens.JS;
using Gizmox.WebGUI.Common.Tokens.Css;
using Gizmox.WebGUI.Common.Tokens.Xslt;
using System.Xml;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
  /// <summary>
  /// A code file is a code item class that represnts a specific file of code in GUI code.
  /// </summary>
  public class CodeFile : CodeItem
  {
    #region Members

    /// <summary>
    /// Null until Compile runs; the Members getter treats null as not yet parsed, and Compile fills
    /// this and mobjReferences together.
    /// </summary>
    private CodeMember[] mobjMembers = null;
    private CodeMemberReference[] mobjReferences = null;
    /// <summary>
    /// Kept exactly as the storage reported it; LoadMembers and Create compare it case-sensitively,
    /// so an upper-case ".JS" gets no tokenizer.
    /// </summary>
    private readonly string mstrExtension = null;
    /// <summary>
    /// Set by ParseMembers or Compile when parsing fails; once set, Compile returns false and Dump
    /// writes the error message instead of the members.
    /// </summary>
    private CodeExecption mobjParsingError = null;
    /// <summary>
    /// Filled from the page summary comment; while it is empty, the Description getter falls back
    /// to the storage's description.
    /// </summary>
    private string mstrDescription = string.Empty;

    #endregion

    #region Ctor

    /// <summary>
    /// Initializes a new instance of the <see cref="CodeFile"/> class.
    /// </summary>
    /// <param name="objFile">The obj file.</param>
    /// <param name="strExtension">The STR extension.</param>
    /// <param name="objConsole">The obj console.</param>
    /// <param name="objStorage">The obj storage.</param>
    protected CodeFile(object objFile, string strExtension, IReflectorConsole objConsole, IReflectorStorage objStorage)
      : base(objFile, objConsole, objStorage)
    {
      mstrExtension = strExtension;
    }
    #endregion
    #region Properties
    /// <summary>
    /// Gets or sets the members.
    /// </summary>
    /// <value>The members.</value>
    public virtual CodeMember[] Members
    {
      get
      {
        // Compile fills both arrays at once, so reading References afterwards does not parse
        // again.
        if (mobjMembers == null)
        {
          Compile();
        }
        return mobjMembers;
      }
    }
    
    /// <summary>
    /// Gets or sets the references.
    /// </summary>
    /// <value>The references.</value>
    public virtual CodeMemberReference[] References
    {
      get
      {
        if (mobjReferences == null)
        {
          Compile();
        }
        return mobjReferences;
      }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Loads the members.
    /// </summary>
    /// <returns></returns>
    protected virtual CodeMember[] LoadMembers(List<CodeMemberReference> objReferences)
    {
      TokenReader objTokenReader = null;
      // Only these three extensions have a tokenizer; ".cs", ".htm" and ".html" files, which
      // Create also accepts, fall through and yield an empty member array without any parsing.
      switch (mstrExtension)
      {
        case ".xslt":
          objTokenReader = new XsltTokenReader(null, GetStreamReader());
          break;
        case ".css":
          objTokenReader = new CssTokenReader(null, GetStreamReader());
          break;
        case ".js":
          objTokenReader = new JSTokenReader(null, GetStreamReader()); 
          break;
      }
      if (objTokenReader != null)
      {
        Console.WriteInfo(string.Format("Loading code members for '{0}' file.", this.Name), this.FullPath, 0);
        return ParseMembers(objTokenReader, objReferences);
      }
      return new CodeMember[0];
    }

    /// <summary>
    /// Parses the members.
    /// </summary>
    /// <param name="objTokenReader">The obj token reader.</param>
    /// <returns></returns>
    private CodeMember[] ParseMembers(TokenReader objTokenReader, List<CodeMemberReference> objReferences)
    {
      List<CodeMember> objMembers = new List<CodeMember>();
      CodeMember objCurrentMember = null;
      // Collects comment text for the whole file, including the "$$current" path entry, and is
      // read again after all tokens for the file-level summary.
      Dictionary<string, string> objComments = new Dictionary<string, string>();
      ParseMembers(objTokenReader, objMembers, ref objCurrentMember, ref objComments, objReferences);
      // Runs after every token has been read, so a page summary anywhere in the file applies to
      // it.
      ParsePageSummary(objComments);
      return objMembers.ToArray();
    }

    /// <summary>
    /// Recursive worker that handles each token in three steps, in order: it records references,
    /// extends or ends the raw code capture, and then collects declarations and comments. Nested
    /// sub-token streams of XML content and attribute values are walked with the same lists,
    /// current member and comment dictionary, so script inside an XSLT file is parsed as if it were
    /// inline.
    /// </summary>
    private void ParseMembers(TokenReader objTokenReader, List<CodeMember> objMembers, ref CodeMember objCurrentMember, ref Dictionary<string, string> objComments, List<CodeMemberReference> objReferences)
    {
      Token objToken = null;
      try
      {
        // Non-null while a member's raw code is being captured; every token's content is appended
        // until the matching end token closes it. It is local to this call, so a recursive call
        // over sub-tokens keeps its own capture.
        StringBuilder objMemberDefinition = null;
        // Block depth for script functions, where the "function" keyword itself does not count.
        // With start, start, end, end block tokens the depth goes 1, 2, 1, 0, and the code is
        // stored at the last one.
        int intMembersStackCounter = 0;
        while ((objToken = objTokenReader.Read()) != null)
        {
          CodeMemberReference objMemberReference = null;
          // Each of these four reference token types becomes a reference on the most recently
          // declared member, if there is one. It is added to the file-wide list only when
          // List.Contains finds no equal reference already there.
          switch (objToken.Type)
          {
            case TokenType.CssClassReference:
              objMemberReference = new CodeMemberReference(CodeReferenceType.CssClass, objToken.Content);
              if (objCurrentMember!= null)
              {
               objCurrentMember.SetReference(objMemberReference);
              }
              if (!objReferences.Contains(objMemberReference))
              {
               objReferences.Add(objMemberReference);
              }
              break;
            case TokenType.JsIdentifier:
              objMemberReference = new CodeMemberReference(CodeReferenceType.ScriptVariableOrMethod, objToken.Content);
              if (objCurrentMember != null)
              {
                objCurrentMember.SetReference(objMemberReference);
              }
              if (!objReferences.Contains(objMemberReference))
              {
                objReferences.Add(objMemberReference);
              }
              break;
            case TokenType.XsltMemberReference:
              objMemberReference = new CodeMemberReference(CodeReferenceType.XsltVariable, objToken.Content);
              if (objCurrentMember != null)
              {
                objCurrentMember.SetReference(objMemberReference);
              }
              if (!objReferences.Contains(objMemberReference))
              {
                objReferences.Add(objMemberReference);
              }
              break;
            case TokenType.XsltTemplateReference:
              objMemberReference = new CodeMemberReference(CodeReferenceType.XsltTemplate, objToken.Content);
              if (objCurrentMember != null)
              {
                objCurrentMember.SetReference(objMemberReference);
              }
              if (!objReferences.Contains(objMemberReference))
              {
                objReferences.Add(objMemberReference);
              }
              break;
          }

          


          // Capture mode: the token is appended before its type is checked, so the closing token
          // is part of the stored code.
          if (objMemberDefinition != null)
          {
            objMemberDefinition.Append(objToken.Content);

            switch (objToken.Type)
            {
              case TokenType.JsEndFunctionBlock:
                intMembersStackCounter--;
                if (intMembersStackCounter == 0)
                {
                  // Stored on whichever member is current at that moment; with no current member
                  // the captured text is dropped.
                  if (objCurrentMember != null)
                  {
                    objCurrentMember.Code = objMemberDefinition.ToString();
                  }
                  objMemberDefinition = null;
                }
                break;
              case TokenType.JsStartFunctionBlock:
                intMembersStackCounter++;
                break;
              
              case TokenType.XmlTagName:
                // Any xsl:template tag name met while capturing ends the template capture, and the
                // appended ">" closes the tag right after that name.
                if (objToken.Content == "xsl:template")
                {
                  if (objCurrentMember != null)
                  {
                    objMemberDefinition.Append(">");
                    objCurrentMember.Code = objMemberDefinition.ToString();
                  }
                  objMemberDefinition = null;
                }

                break;

              // CSS captures have no depth count, so the first end block closes them.
              case TokenType.CssEndBlock:
                if (objCurrentMember != null)
                {
                  objCurrentMember.Code = objMemberDefinition.ToString();
                }
                objMemberDefinition = null;
                break;
            }
          }
          else
          {
            // Not capturing: only a "function" keyword, an xsl:template tag name or a CSS start
            // block opens a new capture, seeded with that token's text; the template capture gets
            // a leading "<".
            switch (objToken.Type)
            {
              case TokenType.JsKeyword:
                if (objToken.Content == "function")
                {
                  objMemberDefinition = new StringBuilder();
                  objMemberDefinition.Append(objToken.Content);
                }
                break;
              
              case TokenType.XmlTagName:
                if (objToken.Content == "xsl:template")
                {
                  objMemberDefinition = new StringBuilder();
                  objMemberDefinition.AppendFormat("<{0}",objToken.Content);
                }
                break;

              case TokenType.CssStartBlock:
                objMemberDefinition = new StringBuilder();
                objMemberDefinition.Append(objToken.Content);
                break;
            }
          }

          //collect
          switch (objToken.Type)
          {
            // Comments and script declarations count only in the root context, so nested ones are
            // ignored, while CSS classes and XSLT templates and parameters are taken at any depth.
            case TokenType.Comment:
              if (IsRootContenxt(objToken.Context))
              {
                ParseComment(objToken.Content, ref objCurrentMember, ref objComments);
              }
              break;

            case TokenType.JsFunctionDeclatation:
              if (IsRootContenxt(objToken.Context))
              {
                // Declaring a method makes it the current member, so the argument tokens that
                // follow attach to it.
                ParseMethod(objToken.Content, ref objCurrentMember, objMembers, objComments);
              }
              break;

            case TokenType.JsFunctionArgument:
              if (IsRootContenxt(objToken.Context))
              {
                ParseMethodArgument(objToken.Content, ref objCurrentMember, objComments);
              }
              break;
            
            case TokenType.CssClassDefinition:
              ParseClass(objToken.Content, ref objCurrentMember, objMembers, objComments);
              break;

            case TokenType.XsltTemplateDefinition:
              ParseTemplate(objToken.Content, ref objCurrentMember, objMembers, objComments);
              break;

            case TokenType.XsltParamDefinition:
              ParseTemplateParam(objToken.Content, ref objCurrentMember, objComments);
              break;

            case TokenType.XmlTagContent:
              // Passing the same ref current member and comment dictionary lets declarations and
              // comments inside the sub-tokens update the outer state.
              if (objToken.HasSubTokens)
              {
                ParseMembers(objToken.SubTokens, objMembers, ref objCurrentMember, ref objComments, objReferences);
              }
              break;

            case TokenType.XmlAttributeValue:
              if (objToken.HasSubTokens)
              {
                ParseMembers(objToken.SubTokens, objMembers, ref objCurrentMember, ref objComments, objReferences);
              }
              break;
          }
        }
      }
      catch (Exception objException)
      {
        // An exception ends only this token stream's loop; a failure inside a recursive call is
        // caught there, and the outer stream keeps reading. The error keeps the line of the last
        // token read, or 0 if none was read, and replaces any earlier error.
        if (objToken != null)
        {
          Console.WriteError(objException.Message, this.FullPath, objToken.LineNumber);
          mobjParsingError = new CodeExecption(objException.Message, objToken.LineNumber, this.FullPath);
        }
        else
        {
          Console.WriteError(objException.Message, this.FullPath, 0);
          mobjParsingError = new CodeExecption(objException.Message, 0, this.FullPath);
        }
      }
    }

    /// <summary>
    /// A token with no context counts as root, as does one whose context has no parent.
    /// </summary>
    private bool IsRootContenxt(TokenContext objTokenContext)
    {
      if (objTokenContext!=null)
      {
        return objTokenContext.Parent == null;
      }
      return true;
    }

    /// <summary>
    /// Parses the template param.
    /// </summary>
    /// <param name="strParam">The STR param.</param>
    /// <param name="objCurrentMember">The obj current member.</param>
    private void ParseTemplateParam(string strParam, ref CodeMember objCurrentMember, Dictionary<string, string> objComments)
    {
      // A parameter read while no template is current is dropped.
      CodeTemplate objTemplate = objCurrentMember as CodeTemplate;
      if (objTemplate != null)
      {
        // Its description is looked up under the template's path; for template t and parameter p
        // the key is "page.$~template.t~param.p".
        CodeParameter objCodeParameter = new CodeParameter(strParam, 0);
        objCodeParameter.Description = ParseTemplateParamSummary(objComments, objCurrentMember, objCodeParameter);
        objTemplate.Push(objCodeParameter);
      }
    }

    /// <summary>
    /// Parses the class.
    /// </summary>
    /// <param name="strClass">The STR class.</param>
    /// <param name="objCurrentMember">The obj current member.</param>
    /// <param name="objMembers">The obj members.</param>
    private void ParseClass(string strClass, ref CodeMember objCurrentMember, List<CodeMember> objMembers, Dictionary<string, string> objComments)
    {
      // Each new class replaces the current member, so later references and captured code go to
      // it; its code line is always 0.
      objCurrentMember = new CodeClass(strClass, 0);
      objCurrentMember.Description = ParseClassSummary(objComments, objCurrentMember);
      objMembers.Add(objCurrentMember);
    }


    /// <summary>
    /// Parses the template.
    /// </summary>
    /// <param name="strTemplate">The STR template.</param>
    /// <param name="objCurrentMember">The obj current member.</param>
    /// <param name="objMembers">The obj members.</param>
    private void ParseTemplate(string strTemplate, ref CodeMember objCurrentMember, List<CodeMember> objMembers, Dictionary<string, string> objComments)
    {
      objCurrentMember = new CodeTemplate(strTemplate, 0);
      objCurrentMember.Description = ParseTemplateSummary(objComments, objCurrentMember);
      objMembers.Add(objCurrentMember);
    }

    /// <summary>
    /// Parses the method argument.
    /// </summary>
    /// <param name="strArgument">The STR argument.</param>
    /// <param name="objCurrentMember">The obj current member.</param>
    private void ParseMethodArgument(string strArgument, ref CodeMember objCurrentMember, Dictionary<string, string> objComments)
    {
      // Arguments attach only while a method is current; otherwise they are dropped.
      CodeMethod objCurrentMethod = objCurrentMember as CodeMethod;
      if (objCurrentMethod != null)
      {
        CodeParameter objCodeParameter = new CodeParameter(strArgument, 0);
        objCodeParameter.Description = ParseMethodParamSummary(objComments, objCurrentMember, objCodeParameter);
        objCurrentMethod.Push(objCodeParameter);
      }
    }

    /// <summary>
    /// Parses the method.
    /// </summary>
    /// <param name="strMethod">The STR method.</param>
    /// <param name="objCurrentMember">The obj current member.</param>
    /// <param name="objMembers">The obj members.</param>
    private void ParseMethod(string strMethod, ref CodeMember objCurrentMember, List<CodeMember> objMembers, Dictionary<string, string> objComments)
    {
      // The new method becomes current, and its description can only come from comments already
      // read before this token.
      objCurrentMember = new CodeMethod(strMethod, 0);
      objCurrentMember.Description = ParseMethodSummary(objComments, objCurrentMember);
      objMembers.Add(objCurrentMember);
    }

    /// <summary>
    /// Parses the method summary.
    /// </summary>
    /// <param name="objComments">The obj comments.</param>
    /// <param name="objCurrentMember">The obj current member.</param>
    /// <returns></returns>
    private string ParseMethodSummary(Dictionary<string, string> objComments, CodeMember objCurrentMember)
    {
      // For a method named f the key is "page.$~method.f~summary.$", the path ParseComment builds
      // for a summary tag inside a method tag named f; without it the description is empty.
      string strKey = string.Format("page.$~method.{0}~summary.$", objCurrentMember.Name);
      if (objComments.ContainsKey(strKey))
      {
        return objComments[strKey];
      }
      return string.Empty;
    }

    /// <summary>
    /// Parses the template summary.
    /// </summary>
    /// <param name="objComments">The obj comments.</param>
    /// <param name="objCurrentMember">The obj current member.</param>
    /// <returns></returns>
    private string ParseTemplateSummary(Dictionary<string, string> objComments, CodeMember objCurrentMember)
    {
      // Same scheme for templates: a template t reads "page.$~template.t~summary.$".
      string strKey = string.Format("page.$~template.{0}~summary.$", objCurrentMember.Name);
      if (objComments.ContainsKey(strKey))
      {
        return objComments[strKey];
      }
      return string.Empty;
    }

    /// <summary>
    /// Parses the class summary.
    /// </summary>
    /// <param name="objComments">The obj comments.</param>
    /// <param name="objCurrentMember">The obj current member.</param>
    /// <returns></returns>
    private string ParseClassSummary(Dictionary<string, string> objComments, CodeMember objCurrentMember)
    {
      // A CSS class c reads "page.$~class.c~summary.$", and an empty string when no such comment
      // was seen earlier.
      string strKey = string.Format("page.$~class.{0}~summary.$", objCurrentMember.Name);
      if (objComments.ContainsKey(strKey))
      {
        return objComments[strKey];
      }
      return string.Empty;
    }

    private string ParseClassrParamSummary(Dictionary<string, string> objComments, CodeMember objCurrentMember, CodeParameter objCurrentParameter)
    {
      string strKey = string.Format("page.$~class.{0}~param.{1}", objCurrentMember.Name, objCurrentParameter.Name);
      if (objComments.ContainsKey(strKey))
      {
        return objComments[strKey];
      }
      return string.Empty;
    }

    /// <summary>
    /// Parses the method param summary.
    /// </summary>
    /// <param name="objComments">The obj comments.</param>
    /// <param name="objCurrentMember">The obj current member.</param>
    /// <param name="objCurrentParameter">The obj current parameter.</param>
    /// <returns></returns>
    private string ParseMethodParamSummary(Dictionary<string, string> objComments, CodeMember objCurrentMember, CodeParameter objCurrentParameter)
    {
      // Parameter keys have no trailing ".$" because the param tag carries a name; for method f
      // and argument a the key is "page.$~method.f~param.a".
      string strKey = string.Format("page.$~method.{0}~param.{1}", objCurrentMember.Name, objCurrentParameter.Name);
      if (objComments.ContainsKey(strKey))
      {
        return objComments[strKey];
      }
      return string.Empty;
    }

    /// <summary>
    /// Parses the page summary.
    /// </summary>
    /// <param name="objComments">The obj comments.</param>
    private void ParsePageSummary(Dictionary<string, string> objComments)
    {
      // A summary tag nested under the page tag gives the path "page.$~summary.$".
      string strKey = "page.$~summary.$";
      if (objComments.ContainsKey(strKey))
      {
        this.Description = objComments[strKey];
      }
      else
      {
        this.Description = string.Empty;
      }
    }

    /// <summary>
    /// Parses the template param summary.
    /// </summary>
    /// <param name="objComments">The obj comments.</param>
    /// <param name="objCurrentMember">The obj current member.</param>
    /// <param name="objCurrentParameter">The obj current parameter.</param>
    /// <returns></returns>
    private string ParseTemplateParamSummary(Dictionary<string, string> objComments, CodeMember objCurrentMember, CodeParameter objCurrentParameter)
    {
      string strKey = string.Format("page.$~template.{0}~param.{1}", objCurrentMember.Name, objCurrentParameter.Name);
      if (objComments.ContainsKey(strKey))
      {
        return objComments[strKey];
      }
      return string.Empty;
    }

    /// <summary>
    /// Parses the comment.
    /// </summary>
    /// <param name="strComment">The STR comment.</param>
    /// <param name="objCurrentMember">The obj current member.</param>
    /// <param name="objComments">The obj comments.</param>
    private void ParseComment(string strComment,ref  CodeMember objCurrentMember, ref Dictionary<string, string> objComments)
    {
      // Only triple-slash comments are read; any other comment leaves the dictionary and the path
      // untouched.
      if (!strComment.StartsWith("///"))
      {
        return;
      }
      string strCurrentComment =null;
      
      
      // The path of open tags is kept in the dictionary under "$$current", so it carries over
      // between comment tokens and a tag may open in one comment and close in a later one.
      if (objComments.ContainsKey("$$current"))
      {
        strCurrentComment = objComments["$$current"];
      }
      // Part 0 is whatever comes before the first "///", so the loop starts at 1; each later part
      // is one comment line.
      string[] objCommentLines = strComment.Split(new string[] { "///" }, StringSplitOptions.None);
      for (int intLineCommentIndex = 1; intLineCommentIndex < objCommentLines.Length; intLineCommentIndex++)
      {
        string strCommentLine = objCommentLines[intLineCommentIndex].Trim();
        // Splitting on '<' and '>' makes odd-indexed parts tag bodies and even-indexed parts text.
        // For example, "<summary>Hi</summary>" splits into "", "summary", "Hi", "/summary", "".
        string[] objCommentLineParts = strCommentLine.Split(new char[] { '>', '<' });
        for (int intCommentTagPartIndex = 0; intCommentTagPartIndex < objCommentLineParts.Length; intCommentTagPartIndex++)
        {
          string strCommentTagPart = objCommentLineParts[intCommentTagPartIndex];
          if (!string.IsNullOrEmpty(strCommentTagPart))
          {
            // Text parts are appended to the entry at the current path, joined by a newline, so a
            // summary spread over two lines reads "first\nsecond". Text met before any tag, while
            // no path exists yet, is discarded.
            if (intCommentTagPartIndex % 2 == 0)
            {
              if (objComments != null)
              {
                if (strCurrentComment != null)
                {
                  if (objComments.ContainsKey(strCurrentComment))
                  {
                    objComments[strCurrentComment] = string.Format("{0}\n{1}", objComments[strCurrentComment], strCommentTagPart);
                  }
                  else
                  {
                    objComments[strCurrentComment] = strCommentTagPart;
                  }
                }
              }
            }
            else
            {
              // Closing tag: the last '~' segment must start with the tag name and a dot, or an
              // exception rejects the comment; on a match that segment is removed. Closing page
              // from "page.$" leaves the empty string, and the next opening tag then starts again
              // from "page.$".
              if (strCommentTagPart.StartsWith("/"))
              {
                strCommentTagPart = strCommentTagPart.Trim('/', ' ');
                if (strCurrentComment != null)
                {
                  string[] objSlCurrentcommentParts = strCurrentComment.Split('~');
                  if (objSlCurrentcommentParts.Length > 0)
                  {
                    if (objSlCurrentcommentParts[objSlCurrentcommentParts.Length - 1].StartsWith(string.Format("{0}.", strCommentTagPart)))
                    {
                      objComments["$$current"] = strCurrentComment = string.Join("~", objSlCurrentcommentParts, 0, objSlCurrentcommentParts.Length - 1);
                    }
                    else
                    {
                      throw new Exception("bad syntax.");
                    }
                  }
                }
              }
              else
              {
                // Opening tag: the first space-separated word is the tag, and each later word of
                // the form key=value becomes an attribute with its quotes removed; words without
                // exactly one '=' are ignored.
                string[] objCommentTagParts = strCommentTagPart.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Dictionary<string, string> objCommentLinePart = new Dictionary<string, string>();
                for (int intCommentLinePartIndex = 0; intCommentLinePartIndex < objCommentTagParts.Length; intCommentLinePartIndex++)
                {
                  //fill tag
                  if (intCommentLinePartIndex == 0)
                  {
                    objCommentLinePart["$tag"] = objCommentTagParts[intCommentLinePartIndex];
                  }
                  else
                  {
                    string[] objCommentPartKeyValue = objCommentTagParts[intCommentLinePartIndex].Split(new char[] { '=' });
                    if (objCommentPartKeyValue.Length == 2)
                    {
                      objCommentLinePart[objCommentPartKeyValue[0]] = objCommentPartKeyValue[1].Trim(new char[] { '"' });
                    }
                  }
                }
                //evaluate comment name
                objComments["$$current"] = strCurrentComment = ParseCommentGetCommentName(strCurrentComment, objCommentLinePart);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Parses the comment get comment name.
    /// </summary>
    /// <param name="strCurrentComment">The STR current comment.</param>
    /// <param name="objCommentLinePart">The obj comment line part.</param>
    /// <returns></returns>
    private string ParseCommentGetCommentName(string strCurrentComment, Dictionary<string, string> objCommentLinePart)
    {
      // A tag without a name attribute gets "$", which is why summary paths end in "summary.$".
      string strElementName = "$";
      if (objCommentLinePart.ContainsKey("name"))
      {
        strElementName = objCommentLinePart["name"];
      }
      string strElementType = "";
      if (objCommentLinePart.ContainsKey("$tag"))
      {
        strElementType = objCommentLinePart["$tag"];
      }
      else
      {
        // Reached when the tag body holds no words, such as a body made only of spaces.
        throw new Exception("bad syntax did not find a valid tag.");
      }

      // A page tag always resets the path to "page.$", whatever was open before. Any other tag is
      // appended, and an empty path is rooted at "page.$": with current path "page.$" and a method
      // tag named f, the result is "page.$~method.f".
      if (strElementType == "page")
      {
        return "page.$";
      }
      else
      {
        if (string.IsNullOrEmpty(strCurrentComment))
        {
          strCurrentComment = "page.$";
        }
        return string.Format("{0}~{1}.{2}", strCurrentComment, strElementType, strElementName); ;
      }
    }

    #endregion

    #region Internal Methods

    internal bool IsDocumentationRelated
    {
      get 
      {
        return true;
      }
    }

    /// <summary>
    /// Saves the documentation.
    /// </summary>
    /// <param name="strPath">The STR path.</param>
    public void SaveDocumentation(string strPath)
    {
      // The writer is closed in the finally block even when Dump throws.
      XmlTextWriter objWriter = new XmlTextWriter(strPath, Encoding.UTF8);
      try
      {
        objWriter.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");
        objWriter.Formatting = Formatting.Indented;
        this.Dump(objWriter);
      }
      finally
      {
        objWriter.Close();
      }
    }
    internal virtual void Dump(XmlTextWriter objWriter)
    {
      objWriter.WriteStartElement("file");
      objWriter.WriteAttributeString("name", this.Name);
      objWriter.WriteAttributeString("lines", this.CodeLines.ToString());

      // Reading Members first runs Compile when needed, so any parse error is already recorded
      // when it is checked below.
      CodeElement[] aobjElements = this.Members;
      // When an error was recorded, no members are written, even those parsed before the failure.
      if (mobjParsingError == null)
      {
        foreach (CodeElement objElement in aobjElements)
        {
          objElement.Dump(objWriter);
        }
      }
      else
      {
        objWriter.WriteStartElement("error");
        objWriter.WriteString(mobjParsingError.Message);
        objWriter.WriteEndElement();

      }
      objWriter.WriteEndElement();
    }
    #endregion

    #region Static Methods

    /// <summary>
    /// Creates the specified obj file.
    /// </summary>
    /// <param name="objFile">The obj file.</param>
    /// <param name="objConsole">The obj console.</param>
    /// <param name="objStorage">The obj storage.</param>
    /// <returns></returns>
    public static CodeFile Create(object objFile, IReflectorConsole objConsole, IReflectorStorage objStorage)
    {
      // Returns null for an item the storage says does not exist. The listed extensions get a
      // parsed file, and every other extension gets a resource file that lists no members.
      if (objStorage.Exists(objFile))
      {
        string strExtension = objStorage.GetExtension(objFile);
        switch (strExtension)
        {
          case ".cs":
          case ".css":
          case ".xslt":
          case ".htm":
          case ".html":
          case ".js":
            return new CodeFile(objFile, strExtension, objConsole, objStorage);
        }
        return new CodeResourceFile(objFile, strExtension, objConsole, objStorage);
      }
      return null;
    }

    #endregion

    #region Overriden Methods

    /// <summary>
    /// Gets the stream.
    /// </summary>
    /// <returns></returns>
    protected Stream GetStream()
    {
      return Storage.GetFile(Item);
    }

    /// <summary>
    /// Gets the code lines.
    /// </summary>
    /// <returns></returns>
    protected override int GetCodeLines()
    {
      this.Console.WriteInfo(string.Format("Counting code lines for '{0}' file.", this.Name), this.FullPath, 0);
      // Counts lines as ReadLine returns them, so an empty file gives 0 and a final newline adds
      // no extra line; CodeItem caches the result.
      StreamReader streamReader = new StreamReader(GetStream());
      int intLineNumber = 0;
      while (streamReader.ReadLine() != null)
      {
        intLineNumber++;
      }
      streamReader.Close();
      return intLineNumber;
    }

    /// <summary>
    /// Retrieves a <see cref="T:System.String"/> representing the item in an easy-to-read format.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return string.Format("File:{0}", Storage.GetFileName(this.FullPath));
    }
    #endregion

    #region Overrides Properties
    /// <summary>
    /// Gets the extensoin.
    /// </summary>
    /// <value>The extensoin.</value>
    public string Extension
    {
      get
      {
        return mstrExtension;
      }
    }
    #endregion
    #region Overrides Methods
    
    /// <summary>
    /// Compiles this instance.
    /// </summary>
    /// <returns></returns>
    public override bool Compile()
    {
      // Parses only once; later calls reuse the arrays and just report whether an error was
      // recorded.
      if (mobjMembers == null)
      {
        try
        {
          // ParseMembers catches its own exceptions, so after such a failure the members read
          // before it are kept and this method still returns false.
          List<CodeMemberReference> objReferences = new List<CodeMemberReference>();
          mobjMembers = LoadMembers(objReferences);
          mobjReferences = objReferences.ToArray();
        }
        catch (CodeExecption objCodeExecption)
        {
          mobjParsingError = objCodeExecption;
          Console.WriteError(objCodeExecption.Message, objCodeExecption.Path, objCodeExecption.Line);
          mobjMembers = new CodeMember[0];
          mobjReferences = new CodeMemberReference[0];
        }
      }
      return mobjParsingError == null;
    }

    #endregion

    #region Overrides Properties
    public string Description
    {
      get
      {
        // Falls back to the storage's description when no page summary was found.
        if (string.IsNullOrEmpty(mstrDescription))
        {
          return Storage.GetDescirption(Item);
        }
        return mstrDescription;
      }
      private set
      {
        mstrDescription = value;
      }
    }
    #endregion

    #region Internal Methods
    internal StreamReader GetStreamReader()
    {
      return new StreamReader(Storage.GetFile(this.Item));
    }
    internal void Write(Stream objOutputStream)
    {
      Stream objInputStream = Storage.GetFile(this.Item);
      if (objInputStream != null)
      {
        if (objOutputStream != null)
        {
          // Copies in 1024-byte chunks until Read returns 0; with a null input or output stream
          // nothing is written.
          byte[] abytBuffer = new byte[1024];
          int intStreamReadResult = 0;
          while ((intStreamReadResult = objInputStream.Read(abytBuffer, 0, abytBuffer.Length)) > 0)
          {
            objOutputStream.Write(abytBuffer, 0, intStreamReadResult);
          }
        }
      }
    }
    #endregion
  }
}
