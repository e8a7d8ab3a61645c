// Stand-in for the TouchScript plug-in: the game imports this namespace and uses nothing in it.
namespace TouchScript.Gestures
{
}
