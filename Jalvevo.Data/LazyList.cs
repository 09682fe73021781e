/*
 * Wraps a query in an IList that runs the query once, on the first member call, and then serves
 * every read and edit from the in-memory List it produced.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Jalvevo.Data
{
    /// <summary>
    /// A list over a query that runs the query on first use and keeps its rows from then on.
    /// </summary>
    public class LazyList<T> : IList<T>
    {
        private IQueryable<T> _query;
        private List<T> _inner;

        public LazyList(IQueryable<T> query)
        {
            _query = query;
        }

        /// <summary>
        /// An empty result still gives an empty list, not null, so the query is never run again.
        /// </summary>
        private List<T> Inner
        {
            get
            {
                if (_inner == null)
                    _inner = _query.ToList();
                return _inner;
            }
        }

        #region IList<T> Members

        public int IndexOf(T item) { return Inner.IndexOf(item); }

        public void Insert(int index, T item) { Inner.Insert(index, item); }

        public void RemoveAt(int index) { Inner.RemoveAt(index); }

        public T this[int index]
        {
            get { return Inner[index]; }
            set { Inner[index] = value; }
        }

        /// <summary>
        /// Adds, removes and index sets change only the loaded copy; nothing is written back to the
        /// query's source.
        /// </summary>
        public void Add(T item) { Inner.Add(item); }

        public void Clear() { Inner.Clear(); }

        public bool Contains(T item) { return Inner.Contains(item); }

        public void CopyTo(T[] array, int arrayIndex) { Inner.CopyTo(array, arrayIndex); }

        public int Count { get { return Inner.Count; } }

        /// <summary>
        /// False because every edit is allowed on the loaded copy.
        /// </summary>
        public bool IsReadOnly { get { return false; } }

        public bool Remove(T item) { return Inner.Remove(item); }

        public IEnumerator<T> GetEnumerator() { return Inner.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        #endregion
    }
}
