#region Header
/**
 * Enums.cs
 *   Variety of enums used in the library
 **/
#endregion


using System;


namespace LitJson
{
    /// <summary>
    /// None is zero, so an unset JsonType reads as None.
    /// </summary>
    public enum JsonType
    {
        None,

        Object,
        Array,
        String,
        Int,
        Long,
        Single,
        Double,
        Boolean
    }
}
