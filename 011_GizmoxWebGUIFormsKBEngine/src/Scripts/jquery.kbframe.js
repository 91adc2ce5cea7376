/*
 * Knowledge base pages shown inside an iframe: the frame is sized to the page, and resized
 * when the page changes.
 */
(function ($) {
    function fitFrame() {
        if (window.frameElement) {
            window.frameElement.style.height = $(document).height() + "px";
        }
    }
    $(window).on("load resize click", function () { setTimeout(fitFrame, 0); });
    $(fitFrame);
})(jQuery);
