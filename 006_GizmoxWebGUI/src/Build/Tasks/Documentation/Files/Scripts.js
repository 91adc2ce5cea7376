// Scripts of the help pages written by CodeProject.
function Init()
{
}

// Shows only the rows whose text contains the filter.
function Filter(strValue)
{
    var arrRows = document.getElementsByTagName("tr");
    for (var intIndex = 0; intIndex < arrRows.length; intIndex++)
    {
        var objRow = arrRows[intIndex];
        if (objRow.id == "VWG_Filterable")
        {
            var strText = objRow.innerText || objRow.textContent;
            objRow.style.display = strText.toLowerCase().indexOf(strValue.toLowerCase()) >= 0 ? "" : "none";
        }
    }
}

// Collapses or expands a section and swaps the toggle image.
function Toggle(objImage, strSectionId)
{
    var objSection = document.getElementById(strSectionId);
    var blnCollapse = objSection.style.display != "none";
    objSection.style.display = blnCollapse ? "none" : "";
    objImage.src = objImage.getAttribute(blnCollapse ? "src0" : "src1");
}

// Copies the text of a code block.
function CopyCody(strId)
{
    var strText = document.getElementById(strId).innerText;
    if (window.clipboardData)
    {
        window.clipboardData.setData("Text", strText);
    }
    else if (navigator.clipboard)
    {
        navigator.clipboard.writeText(strText);
    }
}
