using System;
using System.Runtime.InteropServices;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// Delegate for the display help event
    /// </summary>
    /// <param name="helpObject">object with information about help context</param>
    public delegate void DisplayHelpEventHandler(IDisplayHelpEventHandler helpObject);

    /// <summary>
    /// IUnknown-based, so COM clients bind by vtable order; keep the Guid and member layout
    /// unchanged.
    /// </summary>
    [ComVisible(true)]
    [Guid("D7855EE7-E171-41b4-9AD3-2FC9C2234C2E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDisplayHelpEventHandler
    {
        uint HelpID { get;}
    }
}
