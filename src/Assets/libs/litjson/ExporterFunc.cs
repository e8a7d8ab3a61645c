#region Header
/**
 * ExporterFunc.cs
 *   Delegate definition for data exporters. Used to convert
 *   native data into JSON data.
 **/
#endregion


using System;

using LitJson;

namespace LitJson
{
    /// <summary>
    /// The untyped exporter receives object; an implementation must cast it before writing.
    /// </summary>
    internal delegate void ExporterFunc (object obj, JsonWriter writer);

    /// <summary>
    /// Delegate for a strongly typed exporter.
    /// </summary>
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
