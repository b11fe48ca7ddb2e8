using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Better than List, since it's faster. Instead of creating garbage every time you add an entry, it increases its capacity in jumps.
/// </summary>

public class BetterList<T>
{
    /// <summary>
    /// Direct access to the buffer. Note that you should not use its 'Length' parameter, but instead use BetterList.size.
    /// </summary>

    public T[] buffer;

    /// <summary>
    /// Direct access to the buffer's size. Note that it's only public for speed and efficiency. You shouldn't modify it.
    /// </summary>

    public int size = 0;

    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    public IEnumerator<T> GetEnumerator()
    {
        // Yields only the first size entries. A null buffer yields nothing.
        if (buffer != null)
        {
            for (int i = 0; i < size; ++i)
            {
                yield return buffer[i];
            }
        }
    }

    /// <summary>
    /// Convenience function. I recommend using .buffer instead.
    /// </summary>

    [System.Diagnostics.DebuggerHidden]
    public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

    /// <summary>
    /// Helper function that expands the size of the array, maintaining the content.
    /// </summary>

    void AllocateMore ()
    {
        // Capacity doubles with a floor of 32, so null or 0 becomes 32, 32 becomes 64, and 64
        // becomes 128.
        T[] newList = (buffer != null) ? new T[Mathf.Max(buffer.Length << 1, 32)] : new T[32];
        // Copies the whole old array, including slots past size.
        if (buffer != null && size > 0) buffer.CopyTo(newList, 0);
        buffer = newList;
    }

    /// <summary>
    /// Trim the unnecessary memory, resizing the buffer to be of 'Length' size.
    /// Call this function only if you are sure that the buffer won't need to resize anytime soon.
    /// </summary>

    void Trim ()
    {
        // An empty list drops its buffer, so ToArray on an empty list returns null.
        if (size > 0)
        {
            if (size < buffer.Length)
            {
                T[] newList = new T[size];
                for (int i = 0; i < size; ++i) newList[i] = buffer[i];
                buffer = newList;
            }
        }
        else buffer = null;
    }

    /// <summary>
    /// Clear the array by resetting its size to zero. Note that the memory is not actually released.
    /// </summary>

    public void Clear () { size = 0; }

    /// <summary>
    /// Clear the array and release the used memory.
    /// </summary>

    public void Release () { size = 0; buffer = null; }

    /// <summary>
    /// Add the specified item to the end of the list.
    /// </summary>

    public void Add (T item)
    {
        // Grows only when full, so most adds allocate nothing.
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size++] = item;
    }

    /// <summary>
    /// Insert an item at the specified index, pushing the entries back.
    /// </summary>

    public void Insert (int index, T item)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();

        // An index outside 0..size-1, including size itself or a negative value, appends instead.
        // The growth above guarantees room for the shift.
        if (index > -1 && index < size)
        {
            // Copy from the insertion point to the end
            for (int i = size; i > index; i--) buffer[i] = buffer[i - 1];

            // Insert the new element
            buffer[index] = item;
            ++size;
        }
        else Add(item);
    }

    /// <summary>
    /// Returns 'true' if the specified item is within the list.
    /// </summary>

    public bool Contains (T item)
    {
        if (buffer == null) return false;
        // Compares with EqualityComparer<T>.Default, as Remove does, so a null entry is matched safely.
        for (int i = 0; i < size; ++i) if (EqualityComparer<T>.Default.Equals(buffer[i], item)) return true;
        return false;
    }

    /// <summary>
    /// Return the index of the specified item.
    /// </summary>

    public int IndexOf (T item)
    {
        if (buffer == null) return -1;
        for (int i = 0; i < size; ++i) if (EqualityComparer<T>.Default.Equals(buffer[i], item)) return i;
        return -1;
    }

    /// <summary>
    /// Remove the specified item from the list.
    /// </summary>

    public bool Remove (T item)
    {
        if (buffer != null)
        {
            EqualityComparer<T> comp = EqualityComparer<T>.Default;
            
            for (int i = 0; i < size; ++i)
            {
                if (comp.Equals(buffer[i], item))
                {
                    // Removes only the first match, shifts the tail left and clears the vacated
                    // last slot so no stale reference remains.
                    --size;
                    buffer[i] = default(T);
                    for (int b = i; b < size; ++b) buffer[b] = buffer[b + 1];
                    buffer[size] = default(T);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Remove an item at the specified index.
    /// </summary>

    public void RemoveAt (int index)
    {
        // An out-of-range index is ignored without error.
        if (buffer != null && index > -1 && index < size)
        {
            --size;
            buffer[index] = default(T);
            for (int b = index; b < size; ++b) buffer[b] = buffer[b + 1];
            buffer[size] = default(T);
        }
    }

    /// <summary>
    /// Remove an item from the end.
    /// </summary>

    public T Pop () 
    {
        // An empty list returns default(T), which cannot be told apart from a stored default
        // value.
        if (buffer != null && size != 0)
        {
            --size;
            T val = buffer[size];
            buffer[size] = default(T);
            return val;
        }
        

        return default(T);
    }

    /// <summary>
    /// Mimic List's ToArray() functionality, except that in this case the list is resized to match the current size.
    /// </summary>

    public T[] ToArray () { Trim(); return buffer; }

        /// <summary>
    /// List.Sort equivalent. Doing Array.Sort causes GC allocations.
    /// </summary>

    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    public void Sort (CompareFunc comparer)
    {
        // In-place bubble sort over the first size entries. It is stable, because only pairs that
        // compare strictly greater are swapped.
        int start = 0;
        int max = size - 1;
        bool changed = true;

        while (changed)
        {
            changed = false;

            for (int i = start; i < max; ++i)
            {
                // Compare the two values
                if (comparer(buffer[i], buffer[i + 1]) > 0)
                {
                    T temp = buffer[i];
                    buffer[i] = buffer[i + 1];
                    buffer[i + 1] = temp;
                    changed = true;
                }
                else if (!changed)
                {
                    // Nothing has changed -- we can start next time from one step back, as it has been sorted out already
                    start = (i == 0) ? 0 : i - 1;
                }
            }
        }
    }

    /// <summary>
    /// Comparison function should return -1 if left is less than right, 1 if left is greater than right, and 0 if they match.
    /// </summary>

    public delegate int CompareFunc (T left, T right);
}
