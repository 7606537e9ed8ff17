namespace torneTec.Visualization.Automation.Internal
{
    /// <summary>
    /// A collection of automation objects read by index.
    /// </summary>
    public interface IInstrumentSelectorCategoriesInternal
    {
        int Count { get; }

        object Item(object index);
    }
}
