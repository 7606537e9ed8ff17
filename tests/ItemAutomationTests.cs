/*
 * Checks the instrument automation objects a category hands out: the Favorite switch against the
 * library manager's favourites, Instrument against the library element, renaming of custom and
 * plain entries, and removal.
 */
using System;
using System.IO;
using InstrumentSelector.Properties;
using torneTec.Visualization.Automation;
using Xunit;

namespace torneTec.Visualization.Layouter.Tests
{
    public sealed class ItemAutomationTests : IDisposable
    {
        private readonly Fixture f = new Fixture();
        private readonly IViInstrumentSelectorCategory tools;

        public ItemAutomationTests()
        {
            tools = f.AddCategory("Tools");
        }

        public void Dispose()
        {
            f.Dispose();
        }

        [Fact]
        public void FavoriteAddsAndRemovesTheElement()
        {
            tools.Add(f.Idf("Tank"));
            var item = (IViInstrumentSelectorItem)tools.Item(0);

            Assert.False(item.Favorite);
            item.Favorite = true;
            // Setting it twice must still leave a single favourite.
            item.Favorite = true;
            Assert.True(item.Favorite);
            Assert.Same(f.LibraryManager.Elements[0], Assert.Single(f.LibraryManager.Favorites));
            item.Favorite = false;
            Assert.Empty(f.LibraryManager.Favorites);
        }

        [Fact]
        public void InstrumentIsTheLibraryElement()
        {
            tools.Add(f.Idf("Tank"));

            Assert.Same(f.LibraryManager.Elements[0], ((IViInstrumentSelectorItem)tools.Item(0)).Instrument);
        }

        [Fact]
        public void NameRenamesACustomEntryEverywhere()
        {
            tools.Import(f.Idf("Tank", "DisplayName=\"Water tank\""));
            var item = (IViInstrumentSelectorItem)tools.Item(0);
            Assert.Equal("Water tank", item.Name);
            // Clears the saves the import made, so only the rename's save is counted.
            f.Saves.Clear();

            item.Name = "Silo";

            var entry = (InstrumentSelectorItem)f.Selector.Root.Nodes[0].Nodes[0];
            // A rename of a custom entry reaches the library element, the entry node and its shown
            // text alike.
            Assert.Equal(new[] { "Silo", "Silo", "Silo", "Silo", "Silo" },
                new[] { entry.LibraryElement.Name, entry.LibraryElement.DisplayName, entry.Name, entry.Text, entry.DisplayName });
            // It is also written to the custom library file, and the host gets one save.
            Assert.Contains("Name=\"Silo\" DisplayName=\"Silo\"", File.ReadAllText(f.CustomLibraryFile));
            Assert.Single(f.Saves);
        }

        [Fact]
        public void NameRefusesATakenNameAndANonCustomEntry()
        {
            tools.Import(f.Idf("Tank"));
            tools.Add(f.Idf("Pump"));
            var custom = (IViInstrumentSelectorItem)tools.Item(0);
            var plain = (IViInstrumentSelectorItem)tools.Item(1);

            // A name another instrument already has fails with the resource message, and a plain
            // entry, added by path, cannot be renamed at all; both leave the names as they were.
            var error = Assert.Throws<Exception>(() => custom.Name = "Pump");
            Assert.Throws<NotSupportedException>(() => plain.Name = "Silo");

            Assert.Equal(Resources.ExceptionInstrumentNameExists, error.Message);
            Assert.Equal("Tank", custom.Name);
            Assert.Equal("Pump", plain.Name);
        }

        [Fact]
        public void RemoveTakesTheEntryOut()
        {
            tools.Add(f.Idf("Tank"));

            ((IViInstrumentSelectorItem)tools.Item(0)).Remove();

            // Removing the only entry leaves the category empty.
            Assert.Equal(0, tools.Count);
        }
    }
}
