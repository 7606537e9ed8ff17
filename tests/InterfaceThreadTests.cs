/*
 * Runs the selector on the interface thread the fixture keeps alive and calls its automation
 * objects from the test thread, checking that calls are carried over to that thread, that saves
 * happen there with the automation flag set, and that the flag is cleared again, also when a call
 * fails.
 */
using System;
using torneTec.Common.Automation;
using torneTec.Visualization.Automation;
using Xunit;

namespace torneTec.Visualization.Layouter.Tests
{
    /// <summary>
    /// The selector lives in the form on the interface thread; the test thread calls the automation
    /// objects as a script's thread would.
    /// </summary>
    public sealed class InterfaceThreadTests : IDisposable
    {
        private readonly Fixture f;
        private readonly IViInstrumentSelectorCategory tools;

        public InterfaceThreadTests()
        {
            f = OnInterfaceThread(() => new Fixture());
            tools = OnInterfaceThread(() =>
            {
                var category = f.AddCategory("Tools");
                category.Import(f.Idf("Tank"));
                category.Add(f.Idf("Pump"));
                // Placing the selector on the interface form ties it to that thread; clearing
                // Saves drops the saves made while setting up.
                Fixture.InterfaceForm.Controls.Add(f.Selector);
                f.Saves.Clear();
                return category;
            });
        }

        public void Dispose()
        {
            OnInterfaceThread(() =>
            {
                f.Dispose();
                // Returns a dummy value because OnInterfaceThread takes only a function.
                return true;
            });
        }

        private static T OnInterfaceThread<T>(Func<T> function)
        {
            // Control.Invoke runs the function on the form's thread, waits, and returns its result
            // as object, hence the cast.
            return (T)Fixture.InterfaceForm.Invoke(function);
        }

        [Fact]
        public void CallRunsOnTheInterfaceThreadAndReturnsItsResult()
        {
            var custom = (IViInstrumentSelectorItem)tools.Item(0);

            custom.Name = "Silo";

            Assert.Equal(2, tools.Count);
            Assert.Equal("Silo", custom.Name);
            Assert.Equal(Tuple.Create(OnInterfaceThread(() => Environment.CurrentManagedThreadId), true), Assert.Single(f.Saves));
            Assert.False(OnInterfaceThread(() => AutomationFlag.IsAutomationCall));
        }

        [Fact]
        public void ExceptionReachesTheCallerAsItself()
        {
            var plain = (IViInstrumentSelectorItem)tools.Item(1);

            Assert.Throws<NotSupportedException>(() => plain.Name = "Silo");
            Assert.False(OnInterfaceThread(() => AutomationFlag.IsAutomationCall));
        }
    }
}
