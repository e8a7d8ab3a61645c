// Base of the character data classes.
public class RPGNPCDataBase
{
}
