// Gives the RPG scene each character by name.
public class RPGNPCData
{
	public RPGNPC getNPCByName(string name)
	{
		// Each match builds a new character through its class's GetData; a name spelled or cased
		// otherwise falls to default and gives null.
		switch (name)
		{
			case "Diamond":
				return RPGNPCDiamond.GetData();
			case "Kusum":
				return RPGNPCKussum.GetData();
			case "Jared":
				return RPGNPCJared.GetData();
			case "Mary":
				return RPGNPCMary.GetData();
			case "Blake":
				return RPGNPCBlake.GetData();
			case "Hajime":
				return RPGNPCHajime.GetData();
			case "Maalik":
				return RPGNPCMaalik.GetData();
			default:
				return null;
		}
	}
}
