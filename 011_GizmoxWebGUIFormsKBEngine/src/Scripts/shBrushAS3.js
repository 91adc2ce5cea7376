/*
 * ActionScript 3 brush for the SyntaxHighlighter script, registered when that script is on the page.
 */
if (typeof SyntaxHighlighter != "undefined") {
    SyntaxHighlighter.brushes.AS3 = function () {
        var strKeywords = "as break case catch class const continue default delete do dynamic each else extends " +
            "false final finally for function get if implements import in include instanceof interface internal is " +
            "namespace native new null override package private protected public return set static super switch " +
            "this throw true try typeof use var void while with";
        this.regexList = [
            { regex: SyntaxHighlighter.regexLib.singleLineCComments, css: "comments" },
            { regex: SyntaxHighlighter.regexLib.multiLineCComments, css: "comments" },
            { regex: SyntaxHighlighter.regexLib.doubleQuotedString, css: "string" },
            { regex: SyntaxHighlighter.regexLib.singleQuotedString, css: "string" },
            { regex: new RegExp(this.getKeywords(strKeywords), "gm"), css: "keyword" }
        ];
    };
    SyntaxHighlighter.brushes.AS3.prototype = new SyntaxHighlighter.Highlighter();
    SyntaxHighlighter.brushes.AS3.aliases = ["actionscript3", "as3"];
}
