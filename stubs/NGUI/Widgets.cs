// Stand-in for the NGUI widget kit: sprites, labels, the atlas and the tap trigger, with only the
// members that the game calls. Nothing is drawn; the player prints sprite names and label texts.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public int width;
	public int height;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIAtlas : MonoBehaviour
{
}

public class UIButtonMessage : MonoBehaviour
{
	/// <summary>
	/// A tap arrives as the OnClick message on an object whose BoxCollider is enabled.
	/// </summary>
	public enum Trigger
	{
		OnClick,
	}
}
