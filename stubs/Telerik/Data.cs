// Stands in for Telerik UI for WinForms (Telerik.WinControls.Data): sort and filter descriptors and the
// collection-change notifications of the grid's column collection.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Telerik.WinControls.Data
{
    /// <summary>Sorts a grid's rows by a field, ascending or descending.</summary>
    public class SortDescriptor
    {
        public SortDescriptor()
        {
        }

        public SortDescriptor(string propertyName, ListSortDirection direction)
        {
            PropertyName = propertyName;
            Direction = direction;
        }

        public string PropertyName { get; set; }

        public ListSortDirection Direction { get; set; }
    }

    public class SortDescriptorCollection : Collection<SortDescriptor>
    {
        internal event EventHandler Changed;

        public void Add(string propertyName, ListSortDirection direction)
        {
            Add(new SortDescriptor(propertyName, direction));
        }

        public void AddRange(params SortDescriptor[] descriptors)
        {
            foreach (SortDescriptor descriptor in descriptors)
            {
                Items.Add(descriptor);
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, SortDescriptor item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void SetItem(int index, SortDescriptor item)
        {
            base.SetItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public enum FilterOperator { None, IsEqualTo }

    /// <summary>A filter condition: a field, an operator and a value.</summary>
    public class FilterDescriptor
    {
        public FilterDescriptor()
        {
        }

        public FilterDescriptor(string propertyName, FilterOperator filterOperator, object value)
        {
            PropertyName = propertyName;
            Operator = filterOperator;
            Value = value;
        }

        public string PropertyName { get; set; }

        public FilterOperator Operator { get; set; }

        public object Value { get; set; }

        public bool IsFilterEditor { get; set; }
    }

    public enum NotifyCollectionChangedAction { Add, Remove, Move, Reset }

    public class NotifyCollectionChangedEventArgs : EventArgs
    {
        public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, int newStartingIndex, int oldStartingIndex)
        {
            Action = action;
            NewStartingIndex = newStartingIndex;
            OldStartingIndex = oldStartingIndex;
        }

        public NotifyCollectionChangedAction Action { get; }

        public int NewStartingIndex { get; }

        public int OldStartingIndex { get; }
    }

    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);

    public class NotifyCollectionChangingEventArgs : CancelEventArgs
    {
        public NotifyCollectionChangingEventArgs(NotifyCollectionChangedAction action, int newStartingIndex, int oldStartingIndex)
        {
            Action = action;
            NewStartingIndex = newStartingIndex;
            OldStartingIndex = oldStartingIndex;
        }

        public NotifyCollectionChangedAction Action { get; }

        public int NewStartingIndex { get; }

        public int OldStartingIndex { get; }
    }

    public delegate void NotifyCollectionChangingEventHandler(object sender, NotifyCollectionChangingEventArgs e);
}
