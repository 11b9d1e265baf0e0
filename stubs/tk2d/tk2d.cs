// Stand-in for the 2D Toolkit (tk2d) sprite and UI components, not tk2d itself: they keep the
// state the game's scripts set; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public Vector3 scale = Vector3.one;

	/// <summary>The name last given to SetSprite.</summary>
	public string spriteName { get; private set; }

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);
}

/// <summary>The UI camera; ScreenCamera is the Camera on its object.</summary>
public class tk2dCamera : MonoBehaviour
{
	public Camera ScreenCamera { get { return GetComponent<Camera>(); } }
}

/// <summary>A clickable UI item; the host reports a click by sending the item's handler message.</summary>
public class tk2dUIItem : MonoBehaviour { }

public class tk2dSpriteCollectionData : Object { }
