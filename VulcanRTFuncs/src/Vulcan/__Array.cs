using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Vulcan.Internal;

namespace Vulcan
{
    /// <summary>
    /// Array class for Vulcan
    /// </summary>
    [DebuggerDisplay("Count = {Count}", Type="ARRAY")]
    public sealed class __Array
    {
        /// <summary>
        /// Holds only __Usual values. Most public members take 1-based positions and subtract one
        /// before touching this list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        private ArrayList _array;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isLocked;

        /// <summary>
        /// Initializes a new instance of the <see cref="__Array"/> class.
        /// </summary>
        public __Array() { _array = new ArrayList(); }
        /// <summary>
        /// Initializes a new instance of the <see cref="__Array"/> class.
        /// </summary>
        /// <param name="capacity">The capacity.</param>
        public __Array(int capacity) { _array = new ArrayList(capacity); }
        /// <summary>
        /// Initializes a new instance of the <see cref="__Array"/> class.
        /// </summary>
        /// <param name="elements">The elements.</param>
        public __Array(params __Usual[] elements)
        {
            // The elements are added to the list in the same order.
            _array = new ArrayList(elements);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="__Array"/> class.
        /// </summary>
        /// <param name="elements">The elements.</param>
        public __Array(object[] elements)
        {
            // A null array throws here; an empty array gives an empty __Array.
            Int32 max = elements.Length;
            _array = new ArrayList(max);
            for (Int32 i = 1; i<= max; i++)
            {
                // Each raw object is wrapped in a __Usual, so the list keeps holding only __Usual
                // values.
                _array.Add(new __Usual(elements[i -1 ] ));
            }
        }
        /// <summary>
        /// Inserts the specified u.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="u">The u.</param>
        public void Insert(Int32 index, __Usual u)
        {
            if (CheckLock())
            {
                // index is 1-based: 1 inserts at the front and Count + 1 appends.
                _array.Insert(index - 1, u);
            }
        }
        /// <summary>
        /// Inserts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="o">The o.</param>
        public void Insert(Int32 index, object o)
        {
            if (CheckLock())
            {
                _array.Insert(index - 1, new __Usual(o));
            }
        }
        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Shows only the element count; for example, three elements give "{[3]}".
            return "{[" + _array.Count.ToString() + "]}";
        }
        /// <summary>
        /// Adds the specified u.
        /// </summary>
        /// <param name="u">The u.</param>
        public void Add(__Usual u)
        {
            if (CheckLock())
            {
                _array.Add(u);
            }
        }
        /// <summary>
        /// Adds the specified a.
        /// </summary>
        /// <param name="a">A.</param>
        public void Add(__Array a)
        {
            if (CheckLock())
            {
                Int32 i, n = a.Count;
                // Appends the elements of a in order after the existing ones. The count is taken
                // first, so adding an array to itself doubles it once.
                for (i = 0; i <= n - 1; i++)
                {
                    _array.Add(a._array[i]);
                }
            }
        }
        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public Int32 Count
        {
            get
            {
                return _array.Count;
            }
        }
        /// <summary>
        /// Gets a value indicating whether this <see cref="__Array"/> is locked.
        /// </summary>
        /// <value><c>true</c> if locked; otherwise, <c>false</c>.</value>
        public Boolean Locked
        {
            get
            {
                return this._isLocked;
            }
        }
        /// <summary>
        /// Gets a value indicating whether this <see cref="__Array"/> is empty.
        /// </summary>
        /// <value><c>true</c> if empty; otherwise, <c>false</c>.</value>
        public Boolean IsEmpty
        {
            get
            {
                return _array.Count == 0;
            }
        }
        /// <summary>
        /// Locks the specified _lock.
        /// </summary>
        /// <param name="_lock">if set to <c>true</c> [_lock].</param>
        /// <returns></returns>
        public bool Lock(bool _lock)
        {
            // Returns the previous state so a caller can restore it later, e.g. old = a.Lock(true)
            // ... a.Lock(old). This method skips CheckLock, so a locked array can always be
            // unlocked.
            bool lOld = _isLocked;
            this._isLocked = _lock;
            return lOld;
        }
        /// <summary>
        /// Resizes the specified new size.
        /// </summary>
        /// <param name="newSize">The new size.</param>
        public void Resize(int newSize)
        {
            // Growing pads the array with empty __Usual values. Shrinking keeps the first newSize
            // elements: going from 5 to 2 removes 3 elements starting at 0-based position 2. A
            // negative newSize makes RemoveRange throw.
            var oldSize = _array.Count;
            if (CheckLock())
            {
                if (newSize == 0)
                {
                    _array.Clear();
                }
                else if (newSize > oldSize)
                {
                    for (int i = oldSize +1; i <= newSize; i++)
                    {
                        _array.Add(new __Usual());
                    }
                }
                else
                {
                    _array.RemoveRange(newSize, oldSize - newSize);
                }
            }
        }
        /// <summary>
        /// Arrays the new.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <returns></returns>
        public static __Array __ArrayNew(Int32 elements)
        {
            // The capacity is only a hint. The loop fills the array with empty values, so Count
            // ends up equal to elements.
            __Array aNew = new __Array(elements);
            for (Int32 i = 1; i <= elements; i++)
            {
                aNew.Add(new __Usual());
            }
            return aNew;
        }
        /// <summary>
        /// Arrays the new.
        /// </summary>
        /// <param name="ranks">The ranks.</param>
        /// <returns></returns>
        public static __Array __ArrayNew(params Int32[] ranks)
        {
            // With no ranks the result is an empty array. Each rank adds one nesting level: (2, 3)
            // gives 2 elements, each holding its own 3-element array.
            return ranks.Length == 0 ? new __Array() : __ArrayNewHelper(ranks, 1);
        }
        /// <summary>
        /// Sorts the specified start index.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="count">The count.</param>
        /// <param name="comparer">The comparer.</param>
        public void Sort(Int32 startIndex, Int32 count, IComparer comparer)
        {
            // startIndex is 1-based. This method is not lock-checked, so it also reorders a locked
            // array.
            _array.Sort(startIndex - 1, count, comparer);
        }
        /// <summary>
        /// Arrays the new helper.
        /// </summary>
        /// <param name="ranks">The ranks.</param>
        /// <param name="currentRank">The current rank.</param>
        /// <returns></returns>
        private static __Array __ArrayNewHelper(Int32[] ranks, Int32 currentRank)
        {
            Int32 i;
            // currentRank is 1-based within ranks.
            Int32 dims = ranks[currentRank - 1];
            __Array a = new __Array(dims);
            // The innermost rank holds empty values. Outer ranks hold a newly built subarray in
            // every slot, so no two slots share a subarray.
            if (currentRank == ranks.Length)
            {
                for (i = 1; i <= dims; i++)
                {
                    a.Add(new __Usual());
                }
            }
            else
            {
                Int32 nextRank = currentRank + 1;
                for (i = 1; i <= dims; i++)
                {
                    a.Add(new __Usual(__ArrayNewHelper(ranks, nextRank)));
                }
            }

            return a;
        }
        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public __Usual __GetElement(Int32 index)
        {
            // Unlike Insert and RemoveAt, index here is 0-based and goes straight to the list.
            return (__Usual)_array[index];
        }
        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public __Usual __GetElement(params Int32[] index)
        {
            Int32 max = index.Length;
            __Array current = this;
            Int32 i;
            // Walks every index except the last one through the nested arrays. All indices are
            // 0-based.
            for(i = 1; i<= max-1; i++)
            {
                __Usual u = (__Usual)current._array[index[i - 1] ];
                // A NIL along the path is returned as the result instead of raising an error, so
                // reading below an unset slot yields NIL.
                if (VulcanRTFuncs.Functions.IsNil(u))
                {
                    return u;
                }
                // Any other non-array value on the path is an argument error.
                if (u.UsualType != UsualType.ARRAY)
                {
                    throw new Error(ErrorCode.Base_Argument);
                }
                current = (__Array)u;
            }
            // After the loop i equals max, so this reads the last index. An empty index list makes
            // index[0] throw.
            return (__Usual)current._array[index[i - 1] ];
        }
        /// <summary>
        /// Sets the element.
        /// </summary>
        /// <param name="u">The u.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public __Usual __SetElement(__Usual u, Int32 index)
        {
            if (CheckLock())
            {
                // index is 0-based here, the same as in __GetElement.
                _array[index] = u;
            }
            return u;
        }
        /// <summary>
        /// Sets the element.
        /// </summary>
        /// <param name="u">The u.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public __Usual __SetElement(__Usual u, params Int32[] index)
        {
            Int32 max = index.Length;
            __Array current = this;
            Int32 i;
            for(i = 1; i<= max-1; i++)
            {
                // Unlike reading, a NIL on the path is not tolerated here; any non-array value
                // throws.
                __Usual elem = (__Usual)current._array[index[i - 1] ];
                if (elem.UsualType != UsualType.ARRAY)
                {
                    throw new Error(ErrorCode.Base_Argument);
                }
                current = (__Array)elem;
            }
            // Only the innermost array's lock matters. The call below checks that lock again.
            if (current.CheckLock())
            {
                current.__SetElement(u, index[i - 1]);
            }
            return u;
        }
        /// <summary>
        /// Gets the length.
        /// </summary>
        /// <value>The length.</value>
        public Int32 Length
        {
            get
            {
                return _array.Count;
            }
        }
        /// <summary>
        /// Removes at.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        {
            if (CheckLock())
            {
                // index is 1-based.
                _array.RemoveAt(index - 1);
            }
        }
        /// <summary>
        /// Removes at.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="count">The count.</param>
        public void RemoveAt(int index, int count)
        {
            if (CheckLock())
            {
                // Removes count elements starting at the 1-based index.
                _array.RemoveRange(index-1, count);
            }
        }
        /// <summary>
        /// Checks the lock.
        /// </summary>
        /// <returns></returns>
        private Boolean CheckLock()
        {
            // Throws instead of returning false, so the only normal result is true. Callers' if
            // statements never skip an update silently.
            if (_isLocked)
            {
                throw new Error(ErrorCode.Base_ArrayIsLocked);
            }
            return !_isLocked;
        }
    }
    
}
