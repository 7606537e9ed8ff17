using torneTec.Visualization.Automation;

namespace torneTec.Visualization.Automation.Internal
{
    /// <summary>
    /// The instrument entry members as they run on the interface thread.
    /// </summary>
    public interface IInstrumentSelectorItemInternal
    {
        bool Favorite { get; set; }

        IViInstrumentType Instrument { get; }

        string Name { get; set; }

        void Remove();
    }
}
