// Part of the plain stand-in for the Unity engine: the UI image of a heart.
namespace UnityEngine.UI;

public class Image : Component
{
}
