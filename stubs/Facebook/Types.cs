// Stand-in for the Facebook SDK for Unity (a sign-in service and a game server, not rebuilt):
// it answers from a local JSON data file (see FB.cs).
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod { GET, POST }
}

// Like the SDK, the result type lives in the global namespace.
public class FBResult
{
	public FBResult(string text, string error = null, Texture2D texture = null)
	{
		Text = text;
		Error = error;
		Texture = texture;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
	public Texture2D Texture { get; private set; }
}
