/*
 * Removes from the list every item that is null or is a destroyed engine object.
 */
using System.Collections.Generic;

public static class CollectionExtensions
{
    public static void RemoveAllNulls<T>(this List<T> list) where T : class
    {
        list.RemoveAll(item => ObjectUtil.IsNull(item));
    }
}
