using System.Runtime.InteropServices;

namespace torneTec.Visualization.Automation
{
    /// <summary>
    /// Automation interface of one instrument entry of the instrument selector.
    /// </summary>
    [ComVisible(true)]
    [Guid("5E9A36C1-6AA2-4AD5-97B2-E536BDB2AF22")]
    public interface IViInstrumentSelectorItem
    {
        bool Favorite { get; set; }

        IViInstrumentType Instrument { get; }

        string Name { get; set; }

        void Remove();
    }
}
