using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

namespace RalnoVan.Utils
{
    /// <summary>
    /// A class that is compatible with BindingSource (mbindingSource in form).
    ///</summary>
    /// <typeparam name="T">Any class that is interactive with BindingCollection</typeparam>
    /// <remarks>Gracefully and compatibly handle Thread cross call</remarks>
    public class BindingCollection<T> : IBindingList, IList, ICollection, IEnumerable, ITypedList, IRaiseItemChangedEvents
    {
        public BindingCollection(Control parentControl)
        {
            _parentControl = parentControl;
        }

        public void AddIndex(PropertyDescriptor property)
        {
        }

        public object AddNew()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool AllowEdit
        {
            get { return true; }
        }

        public bool AllowNew
        {
            get { return false; }
        }

        public bool AllowRemove
        {
            get { return true; }
        }

        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;
        /// <summary>
        /// Sort by the given property in the given direction, with Index as the secondary key; a
        /// Reset notice tells bound controls to reread the new order.
        /// </summary>
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            _sortProperty = property;
            _sortDirection = direction;
            // Sorting is done under the same lock as every mutation, so a sort never runs against
            // a list that another thread is changing.
            lock (this)
            {
                // The secondary key "Index" is passed by name, so T is expected to expose an Index
                // property alongside the sorted one.
                _list.Sort(new PropertyComparer<T>(property.Name, "Index"));
                if (direction == ListSortDirection.Descending)
                {
                    // Descending order is produced by sorting ascending and then reversing, which
                    // also reverses the order of the secondary key.
                    _list.Reverse();
                }
            }
            OnListChange(ListChangedType.Reset, 0);
        }

        public int Find(PropertyDescriptor property, object key)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IsSorted
        {
            get { return null != _sortProperty; }
        }

        public event ListChangedEventHandler ListChanged;

        public void RemoveIndex(PropertyDescriptor property)
        {
            RemoveSort();
        }

        public void RemoveSort()
        {
            _sortProperty = null;
        }

        public ListSortDirection SortDirection
        {
            get { return _sortDirection; }
        }

        public PropertyDescriptor SortProperty
        {
            get { return _sortProperty; }
        }

        public bool SupportsChangeNotification
        {
            get { return true; }
        }

        public bool SupportsSearching
        {
            get { return false; }
        }

        public bool SupportsSorting
        {
            get { return true; }
        }

        private List<T> _list = new List<T>();

        public int Add(object value)
        {
            int result;
            lock (this)
            {
                _list.Add((T)value);
                // Re-sorting may move the item, so its index is read after the sort; the sort's
                // Reset notice then stands for the ItemAdded one.
                CheckSort();
                result = _list.IndexOf((T)value);
            }
            // The notice is raised outside the lock, so handlers marshalled to the interface
            // thread can read the list without blocking on this thread.
            if (!IsSorted)
            {
                OnListChange(ListChangedType.ItemAdded, result);
            }
            return result;
        }

        public void Clear()
        {
            lock (this)
            {
                _list.Clear();
            }
            // Reset tells bound controls to reread the whole list; the index argument is ignored
            // for this change type.
            OnListChange(ListChangedType.Reset, 0);
        }

        public bool Contains(object value)
        {
            lock (this)
            {
                return _list.Contains((T)value);
            }
        }

        public int IndexOf(object value)
        {
            lock (this)
            {
                return _list.IndexOf((T)value);
            }
        }

        public void Insert(int index, object value)
        {
            lock (this)
            {
                // Inserting at Count is an append.
                Debug.Assert(index >= 0 && index <= _list.Count);
                _list.Insert(index, (T)value);
                // A sort moves the item and its Reset notice stands for the ItemAdded one.
                CheckSort();
            }
            if (!IsSorted)
            {
                OnListChange(ListChangedType.ItemAdded, index);
            }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Remove(object value)
        {
            // IndexOf and RemoveAt run under one lock, so no other thread changes the list
            // between the two calls.
            lock (this)
            {
                int index = IndexOf(value);
                if (index >= 0)
                {
                    RemoveAt(index);
                }
            }
        }

        public void RemoveAt(int index)
        {
            lock (this)
            {
                _list.RemoveAt(index);
            }
            OnListChange(ListChangedType.ItemDeleted, index);
        }

        public object this[int index]
        {
            get
            {
                lock (this)
                {
                    Debug.Assert(index >= 0 && index < _list.Count);
                    return _list[index];
                }
            }
            set
            {
                lock (this)
                {
                    Debug.Assert(index >= 0 && index < _list.Count);
                    _list[index] = (T)value;
                    // Assigning an item can move it when a sort is active, so the ItemChanged
                    // notice names its index after the sort.
                    CheckSort();
                    if (IsSorted)
                    {
                        index = _list.IndexOf((T)value);
                    }
                }
                OnListChange(ListChangedType.ItemChanged, index);
            }
        }

        public void CopyTo(Array array, int index)
        {
            lock (this)
            {
                // Any array whose element type can hold a T, object[] among them, is accepted.
                ((ICollection)_list).CopyTo(array, index);
            }
        }

        public int Count
        {
            get
            {
                lock (this)
                {
                    return _list.Count;
                }
            }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        private delegate void ListChangeHandler(ListChangedType changeType, int index);

        private Control _parentControl;

        public IEnumerator GetEnumerator()
        {
            // Enumeration reads a copy taken under the lock, so a change from another thread
            // during a foreach does not disturb it.
            List<T> items;
            lock (this)
            {
                items = new List<T>(_list);
            }
            foreach (T item in items)
                yield return item;
        }

        /// <summary>
        /// Event raiser
        /// </summary>
        protected void OnListChange(ListChangedType changeType, int index)
        {
            if (null != ListChanged)
            {
                ListChangedEventArgs eventArgs = new ListChangedEventArgs(changeType, index);
                if (null != _parentControl)
                {
                    // Before the control has a handle, notices are dropped rather than queued, so
                    // bindings made later start from whatever the list holds then.
                    if(!_parentControl.IsHandleCreated)
                    {
                        return;
                    }

                    if (_parentControl.InvokeRequired)
                    {
                        // Re-enters this method on the interface thread through the control's
                        // message loop; the call returns at once, so notices arrive after the
                        // change and in posting order.
                        _parentControl.BeginInvoke(new ListChangeHandler(OnListChange), new object[] { changeType, index });
                        return;
                    }
                    else
                    {
                        ListChanged(this, eventArgs);
                    }
                }
                else
                {
                    ListChanged(this, eventArgs);
                }
            }
        }

        /// <summary>
        /// Implements ITypedList.GetItemProperties
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return TypeDescriptor.GetProperties(typeof(T));
        }

        /// <summary>
        /// Implements ITypedList.GetListName
        /// </summary>
        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            string result = string.Empty;
            if (null != listAccessors)
            {
                foreach (PropertyDescriptor descriptor in listAccessors)
                {
                    // Nested accessors produce names such as "Order_Customer", one type name per
                    // accessor level.
                    result += descriptor.PropertyType.Name + "_";
                }
                result = result.TrimEnd(new char[] { '_' });
            }
            else
            {
                // With no accessors, the list is named after the closed generic type, for example
                // "BindingCollection`1".
                result = this.GetType().Name;
            }
            return result;
        }

        /// <summary>
        /// Helper method for ITypedList.GetItemProperties
        /// </summary>
        protected PropertyDescriptorCollection
        GetPropertyDescriptorCollection(List<PropertyDescriptor> properties)
        {
            if (properties == null || properties.Count == 0)
            {
                return new PropertyDescriptorCollection(null);
            }
            else
            {
                List<PropertyDescriptor> filteredProperties = new List<PropertyDescriptor>();
                foreach (PropertyDescriptor descriptor in properties)
                {
                    // Only properties explicitly marked Bindable(false) are dropped; properties
                    // without the attribute are kept.
                    bool skip = descriptor.Attributes.Matches(new BindableAttribute(false));
                    if (skip) continue;

                    filteredProperties.Add(descriptor);
                }
                return new PropertyDescriptorCollection(filteredProperties.ToArray());
            }
        }

        /// <summary>
        /// Apply latest sort method if provided
        /// </summary>
        public void CheckSort()
        {
            // Called after each add, insert or assignment, so a sorted list stays sorted, at the
            // cost of a full sort on every change.
            if (IsSorted)
            {
                ApplySort(_sortProperty, _sortDirection);
            }
        }

        /// <summary>
        /// False tells BindingSource that this list does not raise ItemChanged when a property
        /// inside an item changes.
        /// </summary>
        public bool RaisesItemChangedEvents
        {
            get { return false; }
        }
    }
}
