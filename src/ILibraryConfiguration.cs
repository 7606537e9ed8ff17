/*
 * Declares a COM interface, based on IUnknown, with one method that is handed an instrument
 * selector to save.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// COM clients bind to this fixed GUID as the interface identity, so changing it breaks them.
    /// </summary>
    [Guid("4EF9A16B-3C2D-44e4-BF3C-9636DE0093E6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILibraryConfiguration
    {
        void Save(IInstrumentSelector instrumentSelector);  
    }
}
