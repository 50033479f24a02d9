// Stand-in for the tk2d toolkit's sprites: they keep the sprite, colour, scale and size that the code sets; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The sprite names of a collection; a name not yet listed is added, as the art is blank.</summary>
public class tk2dSpriteCollectionData
{
	internal static readonly tk2dSpriteCollectionData Shared = new tk2dSpriteCollectionData();
	public readonly List<string> spriteNames = new List<string>();

	public int GetSpriteIdByName(string name)
	{
		int id = spriteNames.IndexOf(name);
		if (id < 0) { id = spriteNames.Count; spriteNames.Add(name); }
		return id;
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	public tk2dSpriteCollectionData Collection = tk2dSpriteCollectionData.Shared;
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void SetSprite(int newSpriteId) => spriteId = newSpriteId;
	public void SetSprite(string spriteName) => spriteId = Collection.GetSpriteIdByName(spriteName);
}

public class tk2dSprite : tk2dBaseSprite { }

/// <summary>Size in pixels.</summary>
public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(100, 100);
}

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(100, 100);
}

public class tk2dSpriteCollectionSize
{
	public static tk2dSpriteCollectionSize Default() => new tk2dSpriteCollectionSize();
}

/// <summary>Makes the sprite on its object show a texture.</summary>
public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture texture;
	public tk2dBaseSprite.Anchor anchor;

	public void Create(tk2dSpriteCollectionSize size, Texture texture, tk2dBaseSprite.Anchor anchor)
	{
		this.texture = texture;
		this.anchor = anchor;
		tk2dBaseSprite s = GetComponent<tk2dBaseSprite>();
		if (s == null) return;
		s.Collection = new tk2dSpriteCollectionData();
		s.SetSprite(texture != null ? texture.name : "");
	}
}

public static class tk2dSystem
{
	/// <summary>The asset set the toolkit loads: "1x", "2x", ...</summary>
	public static string CurrentPlatform { get; set; } = "";
}
