/// <page><summary>The scripts of the sample button.</summary></page>
/// <method name="Button_Click">
/// <summary>Raises the click of a button.</summary>
/// <param name="objEvent">The browser event.</param>
/// </method>
function Button_Click(objEvent)
{
    var objButton = objEvent.target || objEvent.srcElement;
    if (objButton.className == "Button-Disabled")
    {
        return;
    }
    Button_Raise(objButton, "Click");
}

/// <method name="Button_Raise">
/// <summary>Marks a button with the event raised on it.</summary>
/// <param name="objButton">The button element.</param>
/// <param name="strEvent">The event name.</param>
/// </method>
function Button_Raise(objButton, strEvent)
{
    var objPattern = /^[A-Z]\w+$/;
    if (objPattern.test(strEvent))
    {
        objButton.setAttribute("data-event", strEvent);
    }
}
