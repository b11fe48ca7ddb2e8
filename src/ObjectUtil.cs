/// <summary>
/// Null checks that also treat destroyed engine objects as null.
/// </summary>
public static class ObjectUtil
{
    public static bool IsNull(object value)
    {
        if (value is UnityEngine.Object unityObject)
            return unityObject == null;
        return value == null;
    }

    public static bool IsNotNull(object value)
    {
        return !IsNull(value);
    }
}
