using System.Runtime.InteropServices;

namespace torneTec.Visualization.Automation
{
    /// <summary>
    /// Automation type of an instrument.
    /// </summary>
    [ComVisible(true)]
    [Guid("A70323DB-3E3E-4EB4-B905-52E187542692")]
    public interface IViInstrumentType
    {
    }
}
