// Stand-in for the Infragistics.Win ValueList, which no registry here serves: only the members
// that the sale library and its callers use, written from those callers.
using System;
using System.Collections.ObjectModel;

namespace Infragistics.Win
{
    /// <summary>A list of data value / display text pairs for a drop-down cell, with its appearances.</summary>
    public class ValueList
    {
        public AppearancesCollection Appearances { get; } = new AppearancesCollection();
        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
    }

    public class AppearancesCollection : IDisposable
    {
        public bool Disposed { get; private set; }
        public void Dispose() { Disposed = true; }
    }

    public class ValueListItem
    {
        public object DataValue;
        public string DisplayText;
    }

    public class ValueListItemsCollection : Collection<ValueListItem>
    {
        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem { DataValue = dataValue, DisplayText = displayText };
            Add(item);
            return item;
        }
    }
}
