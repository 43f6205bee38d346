// Small working replacement of the NGUI widgets and tools that the game's scripts call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour { }

public static class NGUITools
{
	/// <summary>A random int from min to max, both included.</summary>
	public static int RandomRange (int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}
