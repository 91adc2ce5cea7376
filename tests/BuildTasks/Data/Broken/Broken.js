// A sample whose documentation comment is broken on line 3: the summary is closed as a param.
/// <method name="Broken_Run">
/// <summary>Runs the sample.</param>
/// </method>
function Broken_Run()
{
}
