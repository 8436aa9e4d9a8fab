// Stand-in for the third-party screen-placement plug-in that the scripts use (no registry serves
// it): puts a transform at one of nine anchors of the screen.
using UnityEngine;

public enum ScreenPosition { UpperLeft, UpperMiddle, UpperRight, Left, Middle, Right, LowerLeft, LowerMiddle, LowerRight }

public static class ScreenPlacementExtension
{
	/// <summary>Puts the transform at the anchor, pixelsFromEdge counted inward from the edges (from
	/// the centre for the middle ones, right and up), through Camera.main; the depth stays.</summary>
	public static void ScreenPlacement(this Transform transform, ScreenPosition position, Vector2 pixelsFromEdge)
	{
		int column = (int)position % 3, row = (int)position / 3;
		float x = column == 0 ? pixelsFromEdge.x : column == 1 ? Screen.width / 2f + pixelsFromEdge.x : Screen.width - pixelsFromEdge.x;
		float y = row == 0 ? Screen.height - pixelsFromEdge.y : row == 1 ? Screen.height / 2f + pixelsFromEdge.y : pixelsFromEdge.y;
		Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0f));
		transform.position = new Vector3(world.x, world.y, transform.position.z);
	}
}
