/// <summary>
/// Helper methods for changing stuff.
/// </summary>
public class TypeHelper {
    /// <summary>
    /// Implicit conversion like python's True == 1, False == 0.
    /// </summary>
    /// <param name='theBool'>
    /// The boolean to convert.
    /// </param>
    public static int IntFromBool(bool theBool){
        return theBool ? 1/*true*/ : 0/*false*/;
    }
    /// <summary>
    /// Converts int to bool, assumes 0 is false, 1 is true.
    /// </summary>
    /// <returns><c>true</c>, if true, <c>false</c> otherwise.</returns>
    /// <param name="theInt">The int to convert.</param>
    public static bool BoolFromInt(int theInt){
        // Only exactly 1 gives true, so 2 or -1 read as false. This makes the round trip with
        // IntFromBool exact.
        return theInt == 1/*true*/;
    }
}
