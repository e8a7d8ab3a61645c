#region Header
/**
 * IJsonWrapper.cs
 *   Interface that represents a type capable of handling all kinds of JSON
 *   data. This is mainly used when mapping objects through JsonMapper, and
 *   it's implemented by JsonData.
 **/
#endregion




namespace LitJson
{
    /// <summary>
    /// Takes no arguments; the delegate alone decides which IJsonWrapper it returns.
    /// </summary>
    public delegate IJsonWrapper WrapperFactory ();
}
