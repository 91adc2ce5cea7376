/*
 * Abstracts opening a named output file as a TextWriter for writing.
 */
using System.IO;

namespace Gizmox.WebGUI.Templates.Engine.Generators
{
    public interface  ITemplateGenerator
    {
        TextWriter CreateFile(string strFileName);
    }
}
