/*
 * Script-facing COM contract for one selector category. It covers the category's size, name and
 * expanded state, adding, importing, looking up and clearing entries, removal, and the four Move
 * calls.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.Visualization.Automation
{
    /// <summary>
    /// Automation interface of one instrument selector category.
    /// </summary>
    [ComVisible(true)]
    [Guid("864DA040-1C66-458A-BB46-E9BCFFF2F467")]
    public interface IViInstrumentSelectorCategory
    {
        int Count { get; }

        bool Expanded { get; set; }

        string Name { get; set; }

        void Add(object Item);

        void Clear();

        bool Contains(object Index);

        /// <summary>
        /// DispId -4 is the standard COM enumerator id, so a script's For Each over a category
        /// reaches this method.
        /// </summary>
        [DispId(-4)]
        IEnumerator GetEnumerator();

        void Import(string Path);

        object Item(object Index);

        void MoveDown();

        void MoveToBottom();

        void MoveToTop();

        void MoveUp();

        void Remove();
    }
}
