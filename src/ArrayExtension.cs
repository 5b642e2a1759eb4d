/*
 * Adds search, iteration and rearranging helpers to plain arrays as extension methods. The
 * hand-written loops treat a null array or null delegate as empty and return -1, false or
 * default(T) instead of throwing. Overloads that take a start index or count, and the Sort, Copy,
 * Clear, Reverse and FindAll helpers, forward to System.Array and keep its argument checks.
 * Helpers that change or walk the array work in place and return the same array, so calls can be
 * chained. Random picks use UnityEngine.Random and advance Unity's global random state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class ArrayExtension
{
    #region Length

    /// <summary>
    /// A null array counts as length 0, so callers can size loops without a separate null test.
    /// </summary>
    public static int SafeLength<T>(this T[] @this)
    {
        return @this != null ? @this.Length : 0;
    }

    #endregion

    #region Check

    public static int IndexOf<T>(this T[] @this, T item)
    {
        if (@this != null)
        {
            // EqualityComparer<T>.Default uses IEquatable<T> when T has it and compares nulls as
            // equal, so searching for null finds the first null element.
            var comparer = EqualityComparer<T>.Default;
            for (int i = 0, imax = @this.Length; i < imax; ++i)
            {
                if (comparer.Equals(@this[i], item))
                {
                    return i;
                }
            }
        }

        // Returned both for a null array and for no match; for example, {4, 7, 4}.IndexOf(4) is 0
        // while LastIndexOf(4) is 2.
        return -1;
    }

    public static int IndexOf<T>(this T[] @this, T item, int startIndex)
    {
        // Unlike the one-argument form, this goes through Array.IndexOf, so a null array or an
        // out-of-range start throws instead of yielding -1.
        return Array.IndexOf(@this, item, startIndex);
    }

    public static int IndexOf<T>(this T[] @this, T item, int startIndex, int count)
    {
        return Array.IndexOf(@this, item, startIndex, count);
    }

    public static int LastIndexOf<T>(this T[] @this, T item)
    {
        if (@this != null)
        {
            var comparer = EqualityComparer<T>.Default;
            for (int i = @this.Length - 1; i >= 0; --i)
            {
                if (comparer.Equals(@this[i], item))
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public static int LastIndexOf<T>(this T[] @this, T item, int startIndex)
    {
        return Array.LastIndexOf(@this, item, startIndex);
    }

    public static int LastIndexOf<T>(this T[] @this, T item, int startIndex, int count)
    {
        return Array.LastIndexOf(@this, item, startIndex, count);
    }

    public static int FindIndex<T>(this T[] @this, Predicate<T> match)
    {
        // A null predicate is treated as no match rather than raising an error.
        if (@this != null && match != null)
        {
            for (int i = 0, imax = @this.Length; i < imax; ++i)
            {
                if (match(@this[i]))
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public static int FindIndex<T>(this T[] @this, int startIndex, Predicate<T> match)
    {
        return Array.FindIndex(@this, startIndex, match);
    }

    public static int FindIndex<T>(this T[] @this, int startIndex, int count, Predicate<T> match)
    {
        return Array.FindIndex(@this, startIndex, count, match);
    }

    public static int FindLastIndex<T>(this T[] @this, Predicate<T> match)
    {
        if (@this != null && match != null)
        {
            for (int i = @this.Length - 1; i >= 0; --i)
            {
                if (match(@this[i]))
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public static int FindLastIndex<T>(this T[] @this, int startIndex, Predicate<T> match)
    {
        return Array.FindLastIndex(@this, startIndex, match);
    }

    public static int FindLastIndex<T>(this T[] @this, int startIndex, int count, Predicate<T> match)
    {
        return Array.FindLastIndex(@this, startIndex, count, match);
    }

    /// <summary>
    /// Null inputs, no match, and a match that itself equals default(T) all give default(T); use
    /// FindIndex when those cases must be told apart.
    /// </summary>
    public static T Find<T>(this T[] @this, Predicate<T> match)
    {
        if (@this != null && match != null)
        {
            for (int i = 0, imax = @this.Length; i < imax; ++i)
            {
                var value = @this[i];
                if (match(value))
                {
                    return value;
                }
            }
        }

        return default(T);
    }

    public static T FindLast<T>(this T[] @this, Predicate<T> match)
    {
        if (@this != null && match != null)
        {
            for (int i = @this.Length - 1; i >= 0; --i)
            {
                var value = @this[i];
                if (match(value))
                {
                    return value;
                }
            }
        }

        return default(T);
    }

    public static T[] FindAll<T>(this T[] @this, Predicate<T> match)
    {
        return Array.FindAll(@this, match);
    }

    public static bool Contains<T>(this T[] @this, T item)
    {
        if (@this != null)
        {
            var comparer = EqualityComparer<T>.Default;
            for (int i = 0, imax = @this.Length; i < imax; ++i)
            {
                if (comparer.Equals(@this[i], item))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static bool Exists<T>(this T[] @this, Predicate<T> match)
    {
        if (@this != null && match != null)
        {
            for (int i = 0, imax = @this.Length; i < imax; ++i)
            {
                if (match(@this[i]))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static T FirstOrDefault<T>(this T[] @this)
    {
        return @this != null ? (@this.Length > 0 ? @this[0] : default(T)) : default(T);
    }

    public static T LastOrDefault<T>(this T[] @this)
    {
        return @this != null ? (@this.Length > 0 ? @this[@this.Length - 1] : default(T)) : default(T);
    }

    public static T RandomOrDefault<T>(this T[] @this)
    {
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // Length - 1.
        return @this != null ? (@this.Length > 0 ? @this[UnityEngine.Random.Range(0, @this.Length)] : default(T)) : default(T);
    }

    public static bool TrueForAll<T>(this T[] @this, Predicate<T> match)
    {
        if (@this != null && match != null)
        {
            for (int i = 0, imax = @this.Length; i < imax; ++i)
            {
                if (!match(@this[i]))
                {
                    return false;
                }
            }

            // An empty array with a predicate also reaches this line and counts as all-true, while
            // a null array or null predicate gives false.
            return true;
        }

        return false;
    }

    #endregion

    #region For Each

    public static T[] ForEach<T>(this T[] @this, Action<T> callback)
    {
        if (@this != null && callback != null)
        {
            for (int i = 0, imax = @this.Length; i < imax; ++i)
            {
                callback(@this[i]);
            }
        }

        // Returns the same array so further extension calls can be chained.
        return @this;
    }

    public static T[] ForEach<T>(this T[] @this, Action<T, int> callback)
    {
        if (@this != null && callback != null)
        {
            for (int i = 0, imax = @this.Length; i < imax; ++i)
            {
                callback(@this[i], i);
            }
        }

        return @this;
    }

    /// <summary>
    /// Visits from the last element to the first; the two-argument form passes each element's real
    /// index.
    /// </summary>
    public static T[] ForEachReverse<T>(this T[] @this, Action<T> callback)
    {
        if (@this != null && callback != null)
        {
            for (int i = @this.Length - 1; i >= 0; --i)
            {
                callback(@this[i]);
            }
        }

        return @this;
    }

    public static T[] ForEachReverse<T>(this T[] @this, Action<T, int> callback)
    {
        if (@this != null && callback != null)
        {
            for (int i = @this.Length - 1; i >= 0; --i)
            {
                callback(@this[i], i);
            }
        }

        return @this;
    }

    #endregion

    #region Modify

    public static T[] Swap<T>(this T[] @this, int index1, int index2)
    {
        // Negative or equal indices, indices at or past the end, and a null array all leave the
        // array untouched instead of throwing.
        if (index1 != index2 && index1 >= 0 && index2 >= 0)
        {
            var length = @this != null ? @this.Length : 0;
            if (index1 < length && index2 < length)
            {
                var tempItem = @this[index1];
                @this[index1] = @this[index2];
                @this[index2] = tempItem;
            }
        }

        return @this;
    }

    /// <summary>
    /// Takes the item out at idxFrom and reinserts it at idxTo, shifting everything between by one
    /// place; both indices must lie inside the array, because nothing here checks them.
    /// </summary>
    public static T[] Move<T>(this T[] @this, int idxFrom, int idxTo)
    {
        if (idxFrom != idxTo && @this != null)
        {
            var tempItem = @this[idxFrom];
            if (idxFrom < idxTo)
            {
                // Example: {A, B, C, D}.Move(0, 2) saves A, copies B to 0 and C to 1, then writes
                // A to 2, giving {B, C, A, D}.
                do
                {
                    @this[idxFrom] = @this[++idxFrom];
                }
                while (idxFrom < idxTo);
            }
            else
            {
                // Moving left shifts the other way: {A, B, C, D}.Move(3, 1) gives {A, D, B, C}.
                do
                {
                    @this[idxFrom] = @this[--idxFrom];
                }
                while (idxFrom > idxTo);
            }
            @this[idxTo] = tempItem;
        }

        return @this;
    }

    public static T[] Sort<T>(this T[] @this)
    {
        // Sorts in place with the default comparer, which needs T to be comparable.
        Array.Sort(@this);
        return @this;
    }

    public static T[] Sort<T>(this T[] @this, Comparison<T> comparison)
    {
        Array.Sort(@this, comparison);
        return @this;
    }

    public static T[] Shuffle<T>(this T[] @this)
    {
        if (@this != null)
        {
            var length = @this.Length;
            // This is a Fisher–Yates shuffle from the back: Range(0, length--) draws from the
            // unshuffled prefix before shrinking it, then swaps the pick into the new last slot.
            // For length 3, a pick from 0..2 goes to index 2, then a pick from 0..1 goes to index
            // 1.
            while (length > 1)
            {
                var idxFrom = UnityEngine.Random.Range(0, length--);
                var tempItem = @this[idxFrom];
                @this[idxFrom] = @this[length];
                @this[length] = tempItem;
            }
        }

        return @this;
    }

    public static T[] Shuffle<T>(this T[] @this, int idxFrom, int idxTo)
    {
        if (@this != null)
        {
            // Both ends are clamped and inclusive, so Shuffle(2, 10) on five elements shuffles
            // indices 2 to 4; when idxFrom >= idxTo the array is left unchanged.
            idxFrom = Mathf.Max(idxFrom, 0);
            idxTo = Mathf.Min(idxTo, @this.Length - 1);

            for (var i = idxTo; i > idxFrom; --i)
            {
                // The i + 1 bound makes i itself a possible pick, so an element can stay where it
                // is.
                var j = UnityEngine.Random.Range(idxFrom, i + 1);
                var tempItem = @this[i];
                @this[i] = @this[j];
                @this[j] = tempItem;
            }
        }

        return @this;
    }

    public static T[] ModifyAll<T>(this T[] @this, Func<T, T> callback)
    {
        if (@this != null && callback != null)
        {
            for (int i = 0, imax = @this.Length; i < imax; ++i)
            {
                @this[i] = callback(@this[i]);
            }
        }

        return @this;
    }

    public static N[] ConvertAll<T, N>(this T[] @this, Converter<T, N> converter)
    {
        // A null source gives null, not an empty array; otherwise the result is a new array.
        return @this != null ? Array.ConvertAll(@this, converter) : null;
    }

    /// <summary>
    /// Copies from index 0 of both arrays and returns the source, not the destination, so chaining
    /// continues on the source.
    /// </summary>
    public static T[] CopyTo<T>(this T[] @this, T[] destinationArray, int length)
    {
        Array.Copy(@this, 0, destinationArray, 0, length);
        return @this;
    }

    public static T[] CopyTo<T>(this T[] @this, int sourceIndex, T[] destinationArray, int destinationIndex, int length)
    {
        Array.Copy(@this, sourceIndex, destinationArray, destinationIndex, length);
        return @this;
    }

    public static T[] Clear<T>(this T[] @this)
    {
        Array.Clear(@this, 0, @this.Length);
        return @this;
    }

    public static T[] Clear<T>(this T[] @this, int index)
    {
        // Clears from index to the end; on a five-element array, Clear(2) resets indices 2 to 4 to
        // default(T).
        Array.Clear(@this, index, @this.Length - index);
        return @this;
    }

    public static T[] Clear<T>(this T[] @this, int index, int length)
    {
        Array.Clear(@this, index, length);
        return @this;
    }

    public static T[] Reverse<T>(this T[] @this)
    {
        Array.Reverse(@this);
        return @this;
    }

    #endregion

    #region Join

    public static string Join(this string[] @this, string separator)
    {
        // A null array joins to an empty string instead of throwing.
        return @this != null ? string.Join(separator, @this) : string.Empty;
    }

    #endregion
}
