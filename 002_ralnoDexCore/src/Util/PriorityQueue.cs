namespace ralnoDex.Core.Util
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Provides implementation of the Priority Queue mechanism
	/// </summary>
    public class PriorityQueue<T> where T:IComparable<T>
	{
        #region Private Variables

        /// <summary>
        /// Stored as a binary min-heap: the parent of index i sits at (i - 1) / 2, so the smallest
        /// item is always at index 0.
        /// </summary>
        private ObservableCollection<T> _HandleCollection;

		#endregion

        /// <summary>
        /// Gets the queued item as collection.
        /// </summary>
        public ObservableCollection<T> QueueItems
        {
            // Exposes the heap storage itself; the list is in heap order, not fully sorted, and
            // outside edits can break the heap order.
            get { return _HandleCollection; }
        }
        

        #region  Constructor 
        /// <summary>
        /// Constructor 
        /// </summary>
		public PriorityQueue()
		{
			_HandleCollection = new ObservableCollection<T>();
		}

        #endregion

        #region Public Methods

        /// <summary>
        /// Enqueue the given element
        /// </summary>
        /// <param name="item"></param>
        public void Enqueue(T item)
		{
			if (_HandleCollection == null || item==null)
			{
				// Null items are silently dropped rather than queued.
				return;
			}
			_HandleCollection.Add(item);
			int ci = _HandleCollection.Count - 1;
			while (ci > 0)
			{
				int pi = (ci - 1) / 2;
				// Stops sifting once the new item is not smaller than its parent; equal items stay
				// below, so they are not reordered.
				if (_HandleCollection[ci].CompareTo(_HandleCollection[pi]) >= 0)
					break;
				T tmp = _HandleCollection[ci]; 
				_HandleCollection[ci] = _HandleCollection[pi];
                _HandleCollection[pi] = tmp; 
				// Moves up one level, e.g. an item added at index 4 is compared with index 1 and
				// then index 0.
				ci = pi;
			}
		}

        /// <summary>
        /// Get the element count of the given queue
        /// </summary>
        /// <returns></returns>
        public int Count()
		{
			return _HandleCollection.Count; 
		}

        /// <summary>
        /// Clears the queue
        /// </summary>
        public void Clear()
        {
            _HandleCollection.Clear(); 
        }
        #endregion
     }
}
