/*
 * Drives the category automation objects from Fixture.AddCategory and checks each call against the
 * selector's node tree, its automation category list, the library manager and the recorded saves.
 * Tests build categories through the selector, fill them with idf paths or other categories, and
 * read the result both through the automation interface and through Root.Nodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using InstrumentSelector.Properties;
using torneTec.Visualization.Automation;
using Xunit;

namespace torneTec.Visualization.Layouter.Tests
{
    public sealed class CategoryAutomationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own temporary folder,
        /// library and selector.
        /// </summary>
        private readonly Fixture f = new Fixture();

        public void Dispose()
        {
            f.Dispose();
        }

        [Fact]
        public void CountHoldsDirectChildrenOnly()
        {
            var tools = f.AddCategory("Tools");
            var sub = f.AddCategory("Sub");
            sub.Add(f.Idf("Pump"));
            tools.Add(sub);
            tools.Add(f.Idf("Tank"));

            // Sub and Tank count; Pump sits inside Sub, so the count is 2, not 3.
            Assert.Equal(2, tools.Count);
        }

        [Fact]
        public void ExpandedFollowsTheNode()
        {
            var tools = f.AddCategory("Tools");

            tools.Expanded = true;
            Assert.True(f.Selector.Root.Nodes[0].IsExpanded);
            Assert.True(tools.Expanded);
            tools.Expanded = false;
            Assert.False(tools.Expanded);
        }

        [Fact]
        public void NameRenamesTheCategoryAndSaves()
        {
            var tools = f.AddCategory("Tools");

            tools.Name = "Gauges";

            Assert.Equal("Gauges", tools.Name);
            Assert.Equal("Gauges", f.Selector.Root.Nodes[0].Text);
            Assert.Single(f.Saves);
        }

        [Fact]
        public void AddPathAddsAnInstrumentEntry()
        {
            var tools = f.AddCategory("Tools");

            tools.Add(f.Idf("Tank", "DisplayName=\"Water tank\""));

            // Text comes from the idf DisplayName, Parent is the category node, and an entry added
            // by path is not custom.
            var entry = Assert.IsType<InstrumentSelectorItem>(f.Selector.Root.Nodes[0].Nodes[0]);
            Assert.Equal("Water tank", entry.Text);
            Assert.Same(f.Selector.Root.Nodes[0], entry.Parent);
            Assert.False(entry.IsCustom);
        }

        [Fact]
        public void AddCategoryMovesItWithItsContent()
        {
            var tools = f.AddCategory("Tools");
            var sub = f.AddCategory("Sub");
            sub.Add(f.Idf("Pump"));

            tools.Add(sub);

            // Adding Sub to Tools takes it out of the top-level automation list, and its Pump
            // entry comes along.
            Assert.Equal("Tools", f.TopCategories());
            Assert.Same(sub, tools.Item(0));
            Assert.Equal(1, sub.Count);
            // An argument that is neither a path string nor a category object, here an int, throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => tools.Add(42));
        }

        [Fact]
        public void ClearEmptiesTheCategory()
        {
            var tools = f.AddCategory("Tools");
            tools.Add(f.Idf("Tank"));
            tools.Add(f.Idf("Pump"));

            tools.Clear();

            Assert.Equal(0, tools.Count);
        }

        [Fact]
        public void ContainsTakesANameOrAPosition()
        {
            var tools = f.AddCategory("Tools");
            tools.Add(f.Idf("Tank", "DisplayName=\"Water tank\""));

            // A string is looked up by the shown text Water tank; an int is a position, and 1 and
            // -1 fall outside the one entry at 0.
            Assert.True(tools.Contains("Water tank"));
            Assert.False(tools.Contains("Pump"));
            Assert.True(tools.Contains(0));
            Assert.False(tools.Contains(1));
            Assert.False(tools.Contains(-1));
        }

        [Fact]
        public void ForEachListsTheItemsAndResetStartsOver()
        {
            var tools = f.AddCategory("Tools");
            tools.Add(f.Idf("Tank"));
            tools.Add(f.Idf("Pump"));

            var names = new List<string>();
            foreach (IViInstrumentSelectorItem item in tools)
            {
                names.Add(item.Name);
            }
            var enumerator = tools.GetEnumerator();
            while (enumerator.MoveNext())
            {
            }
            // After the loop has run to the end, Reset must put the enumerator before the first
            // item again, so MoveNext yields Tank once more.
            enumerator.Reset();

            Assert.Equal(new[] { "Tank", "Pump" }, names);
            Assert.True(enumerator.MoveNext());
            Assert.Equal("Tank", ((IViInstrumentSelectorItem)enumerator.Current).Name);
        }

        [Fact]
        public void ImportAddsACustomInstrumentAndRefusesATakenName()
        {
            var tools = f.AddCategory("Tools");

            tools.Import(f.Idf("Tank", "HelpID=\"1200\""));
            // The second import uses the same Name and must fail with the resource message while
            // leaving the first element in place.
            var error = Assert.Throws<Exception>(() => tools.Import(f.Idf("Tank")));

            var element = Assert.IsType<CustomLibraryElement>(Assert.Single(f.LibraryManager.Elements));
            Assert.Same(f.LibraryManager.CustomLibrary, element.Owner);
            // The custom library file gets the element with DisplayName filled in from Name, since
            // the idf gave none.
            Assert.Contains("<Instrument Name=\"Tank\" DisplayName=\"Tank\" HelpID=\"1200\" />", File.ReadAllText(f.CustomLibraryFile));
            Assert.Equal(Resources.ExceptionInstrumentNameExists, error.Message);
            Assert.Equal(1, tools.Count);
        }

        [Fact]
        public void ItemGivesTheAutomationObjectOfACategoryOrAnInstrument()
        {
            var tools = f.AddCategory("Tools");
            var sub = f.AddCategory("Sub");
            tools.Add(sub);
            tools.Add(f.Idf("Tank"));

            // A category child comes back as the same automation object that AddCategory returned,
            // an instrument as a wrapper around its entry.
            Assert.Same(sub, tools.Item(0));
            Assert.Equal("Tank", Assert.IsType<InstrumentSelectorItemAutomation>(tools.Item(1)).InstrumentSelectorItem.Name);
        }

        [Fact]
        public void MovesWrapAroundAndTheAutomationListFollows()
        {
            var a = f.AddCategory("A");
            var b = f.AddCategory("B");
            f.AddCategory("C");

            // The trace shows wrapping: MoveUp at the top sends A to the bottom (B,C,A), MoveDown
            // at the bottom sends it back to the top.
            a.MoveUp();
            Assert.Equal("B,C,A", f.TopCategories());
            a.MoveDown();
            Assert.Equal("A,B,C", f.TopCategories());
            b.MoveDown();
            Assert.Equal("A,C,B", f.TopCategories());
            b.MoveUp();
            Assert.Equal("A,B,C", f.TopCategories());
            b.MoveToTop();
            Assert.Equal("B,A,C", f.TopCategories());
            b.MoveToBottom();
            Assert.Equal("A,C,B", f.TopCategories());
            // Adding to Nodes does not set Parent, so the moves must set the moved node's Parent
            // to Root.
            Assert.Same(f.Selector.Root, f.Selector.Root.Nodes[2].Parent);
        }

        [Fact]
        public void RemoveTakesTheCategoryOut()
        {
            f.AddCategory("A");
            var b = f.AddCategory("B");

            b.Remove();

            Assert.Equal("A", f.TopCategories());
            Assert.Single(f.Selector.Root.Nodes);
        }
    }
}
