using System.Runtime.InteropServices;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// COM interface of the instrument selector, as <see cref="ILibraryConfiguration.Save"/> receives it.
    /// </summary>
    [ComVisible(true)]
    [Guid("7B2DB39C-DC1E-4161-AEE8-7827AD4AE835")]
    public interface IInstrumentSelector
    {
    }
}
