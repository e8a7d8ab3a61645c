// Stand-in for the litjson pieces the game's copy of litjson names but does not hold: JsonWriter and IJsonWrapper.
// Nothing in the game writes or reads JSON, so they hold nothing.
namespace LitJson
{
	public class JsonWriter
	{
	}

	public interface IJsonWrapper
	{
	}
}
