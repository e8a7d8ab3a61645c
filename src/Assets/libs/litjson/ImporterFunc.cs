#region Header
/**
 * ImporterFunc.cs
 *   Delegate definition for data importers. Used to convert
 *   JSON data to their native representations.
 **/
#endregion


using System;


namespace LitJson
{
    /// <summary>
    /// The untyped importer returns object; callers must cast it to the target type.
    /// </summary>
    internal delegate object ImporterFunc (object input);
    public   delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
