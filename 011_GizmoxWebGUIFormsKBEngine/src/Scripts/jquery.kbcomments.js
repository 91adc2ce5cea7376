/*
 * Comment threads: a click on a comment's title shows or hides its body (the next row).
 */
function VWGToggleComment(objCell) {
    jQuery(objCell).closest("tr").next().toggle();
}
