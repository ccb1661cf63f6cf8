// Stand-in for the Google Play Games and GUI Animations plug-ins: the game only names their namespaces (using),
// and a namespace exists in C# only when it holds a type, so each holds one empty internal class.
namespace GooglePlayGames
{
	internal class PlayGamesPlatform { }
}

namespace GUI_Animations
{
	internal class GuiAnimations { }
}
