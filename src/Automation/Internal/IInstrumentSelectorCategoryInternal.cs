/*
 * Lists the same fourteen members as IViInstrumentSelectorCategory, with lower-case parameter
 * names. It is not marked COM-visible and carries no DispId on GetEnumerator.
 */
using System.Collections;

namespace torneTec.Visualization.Automation.Internal
{
    /// <summary>
    /// The category members as they run on the interface thread.
    /// </summary>
    public interface IInstrumentSelectorCategoryInternal
    {
        int Count { get; }

        bool Expanded { get; set; }

        string Name { get; set; }

        void Add(object item);

        void Clear();

        bool Contains(object index);

        IEnumerator GetEnumerator();

        void Import(string path);

        object Item(object index);

        void MoveDown();

        void MoveToBottom();

        void MoveToTop();

        void MoveUp();

        void Remove();
    }
}
