#region Header
/**
 * Condition.cs
 *   Simple enum used by JsonReader to control its inner
 *   state.
 **/
#endregion


namespace LitJson { //is internal
    /// <summary>
    /// Internal, so only code in the same assembly can use it.
    /// </summary>
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
