// Stand-in for the Unity engine (not engine code): the immediate-mode GUI's tint; nothing is drawn.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = Color.white;
    }
}
