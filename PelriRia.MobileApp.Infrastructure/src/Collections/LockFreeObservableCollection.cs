/*
 * Keeps a List<T> behind one lock object and raises CollectionChanged after each change made
 * through its members. Every read and write of the list takes the lock, but events are raised only
 * after the lock is released, so a handler runs on the thread that made the change and may already
 * see later changes. Enumeration and ToList work on a snapshot copied under the lock, so changing
 * the collection during a loop neither throws nor shows up in that loop.
 */
namespace PelriRia.MobileApp.Infrastructure.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Linq;

    [DebuggerDisplay("Count = {Count}")]
    public class LockFreeObservableCollection<T> : IList<T>, INotifyCollectionChanged
    {
        /// <summary>
        /// Guards items; every access to the list below happens inside lock (locker).
        /// </summary>
        private readonly object locker = new object();
        private readonly List<T> items = new List<T>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void NotifyCollectionChanged(NotifyCollectionChangedAction action)
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action));
        }

        private void NotifyCollectionChanged(NotifyCollectionChangedAction action, T item)
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action, item));
        }

        private void NotifyCollectionChanged(NotifyCollectionChangedAction action, IList<T> newItems)
        {
            // The event args take a non-generic IList, hence the cast; AddRange passes its own
            // fresh copy here, so the list is not shared with the caller.
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action, (IList)newItems));
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public List<T> ToList()
        {
            List<T> copy;
            lock (locker)
            {
                copy = items.ToList();
            }
            return copy;
        }

        /// <summary>
        /// The enumerator runs over a copy, so it reflects the items at the moment it was created.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            List<T> copy;
            lock (locker)
            {
                copy = items.ToList();
            }
            return copy.GetEnumerator();
        }

        public void AddRange(IEnumerable<T> newItems)
        {
            // The source is enumerated once, outside the lock, and the same list is both appended
            // and sent as the items of a single Add event; the event carries no index, though the
            // items go to the end.
            var list = newItems.ToList();
            lock (locker)
            {
                items.AddRange(list);
            }
            NotifyCollectionChanged(NotifyCollectionChangedAction.Add, list);
        }

        public void Add(T item)
        {
            lock (locker)
            {
                items.Add(item);
            }
            NotifyCollectionChanged(NotifyCollectionChangedAction.Add, item);
        }

        public void Clear()
        {
            lock (locker)
            {
                items.Clear();
            }
            // A Reset event carries no items, so listeners must reread the whole collection.
            NotifyCollectionChanged(NotifyCollectionChangedAction.Reset);
        }

        /// <summary>
        /// Clear and AddRange happen in one locked step, so no reader sees the list empty between
        /// them; listeners get a single Reset rather than Remove and Add events.
        /// </summary>
        public void Reset(IEnumerable<T> newItems)
        {
            var list = newItems.ToList();
            lock (locker)
            {
                items.Clear();
                items.AddRange(list);
            }
            NotifyCollectionChanged(NotifyCollectionChangedAction.Reset);
        }

        public bool Contains(T item)
        {
            lock (locker)
            {
                return items.Contains(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (locker)
            {
                items.CopyTo(array, arrayIndex);
            }
        }

        public bool Remove(T item)
        {
            bool removed;
            lock (locker)
            {
                removed = items.Remove(item);
            }
            // The event is raised only when an item was actually removed, and it carries no index.
            if (removed)
            {
                NotifyCollectionChanged(NotifyCollectionChangedAction.Remove, item);
            }
            return removed;
        }

        public int Count
        {
            get
            {
                lock (locker)
                {
                    return items.Count;
                }
            }
        }

        public bool IsReadOnly { get { return false; } }

        public int IndexOf(T item)
        {
            lock (locker)
            {
                return items.IndexOf(item);
            }
        }

        public void Insert(int index, T item)
        {
            lock (locker)
            {
                items.Insert(index, item);
            }
            // Unlike Add, this event includes the index; an out-of-range index throws inside the
            // lock and no event is raised.
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        public void RemoveAt(int index)
        {
            T removed;
            lock (locker)
            {
                // The item is read before removal so that the Remove event can carry it.
                removed = items[index];
                items.RemoveAt(index);
            }
            NotifyCollectionChanged(NotifyCollectionChangedAction.Remove, removed);
        }

        public T this[int index]
        {
            get
            {
                lock (locker)
                {
                    return items[index];
                }
            }
            set
            {
                T oldValue;
                lock (locker)
                {
                    // The old value is kept so that the Replace event carries the new value, the
                    // old value and the index.
                    oldValue = items[index];
                    items[index] = value;
                }
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, oldValue, index));
            }
        }
    }
}
