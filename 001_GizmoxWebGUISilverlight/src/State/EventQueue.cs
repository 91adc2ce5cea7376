using System.Collections.Generic;

namespace Gizmox.WebGUI.Silverlight.State
{
    /// <summary>
    /// Implementation of a first-in, first-out (FIFO) collection of Event objects.
    /// </summary>
    public class EventQueue : Queue<Event>
    {
    }
}
