using System;
using System.Runtime.InteropServices;

namespace torneTec.Visualization.Layouter
{
    /// <summary> 
    /// This interface identifies the InstrumentSelector COM events.
    /// </summary>
    [ComVisible(true)]
    [Guid("D64EBD66-3669-4cc9-B0A7-0B4EC11111F5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInstrumentSelectorCOMEvents
    {
        /// <summary> 
        /// This event occurs if the user selects a help on the 
        /// context menu of the InstrumentSelector. It is only available 
        /// if this selector is running in InstrumentSelector (in external 
        /// application or on Desktop) mode. In this case the 
        /// AllowSelfLocatedHelp property must be true.
        /// </summary>
        /// <param name="helpObject"><b>in</b>: object with 
        /// information about help context</param>
        void DisplayHelpEvent(IDisplayHelpEventHandler helpObject);

        /// <summary> 
        /// This event occurs before the context menu is shown for the 
        /// currently selected item.
        /// </summary>
        /// <remarks>
        /// Here, the user can inspect the context menu via the 
        /// SelectedItem property and modify it, for instance.
        /// </remarks>
        /// <param name="o"><i>not used</i></param>
        /// <param name="e"><i>not used</i></param>
        void BeforeShowContextMenu(object o, System.EventArgs e);

        /// <summary>
        /// This event occurs if another selector tree item is selected.
        /// </summary>
        /// <param name="o"><i>not used</i></param>
        /// <param name="e"><i>not used</i></param>
        void SelectionChanged(object o, System.EventArgs e);
    }
}
