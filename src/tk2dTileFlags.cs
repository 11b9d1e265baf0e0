using UnityEngine;

[System.Flags]
/// <summary>
/// Tile flags. Does not include data that is stored in the sprite.
/// </summary>
public enum tk2dTileFlags {
	None		= 0,
	/// <summary>
	/// Flags use bits 24 to 26 so the low bits stay free for other tile data.
	/// </summary>
	FlipX		= 1 << 24,
	FlipY		= 1 << 25,
	Rot90		= 1 << 26, // transpose + flipX
}
