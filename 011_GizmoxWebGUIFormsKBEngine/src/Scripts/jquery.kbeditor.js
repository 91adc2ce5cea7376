/*
 * In-place editing of knowledge base articles. Each editor is a block marked kbeditor="true";
 * its clicks run ASP.NET client callbacks (WebForm_DoCallback) whose argument, callback and
 * context are built here.
 */
(function ($) {

    // The editor block that holds an element.
    $.KBEditorContext = function (objElement) {
        return $(objElement).closest("[kbeditor='true']").get(0);
    };

    // "action=<action>&<field>=<value>..." from the fields of the editor block; field names are
    // their ids (or names), values are URL encoded.
    $.KBEditorArguments = function (objElement, strAction) {
        var arrArguments = ["action=" + encodeURIComponent(strAction)];
        $($.KBEditorContext(objElement)).find("input,textarea,select").each(function () {
            var strName = this.id || this.name;
            if (!strName || ((this.type == "radio" || this.type == "checkbox") && !this.checked)) {
                return;
            }
            var objValue = $(this).val();
            $.each($.isArray(objValue) ? objValue : [objValue], function (intIndex, strValue) {
                if (strValue != null) {
                    arrArguments.push(encodeURIComponent(strName) + "=" + encodeURIComponent(strValue));
                }
            });
        });
        return arrArguments.join("&");
    };

    // The server sends the new HTML of the editor block (view, editor or the new elements).
    $.KBEditorCallback = function (strResult, objContext) {
        $(objContext).replaceWith(strResult);
    };

    // Move and delete change the order of the article: show it again.
    $.KBEditorInstructionCallback = function (strResult, objContext) {
        if (strResult && strResult.indexOf("action:") == 0) {
            window.location.reload();
        }
    };

})(jQuery);
