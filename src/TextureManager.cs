/*
 * Loads textures from Resources once per type and path, and builds centered sprites from them.
 * GetTexture caches each loaded texture under its type and path, and texInfo maps a texture back
 * to where it came from. The public CreateSprite passes an Image's old sprite to DeleteSprite,
 * then assigns a new sprite built from the cached texture.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextureManager : MonoBehaviour
{
    private class TextureInfo
    {
        public TextureType textureType;
        public string texturePath;
    }

    public enum TextureType
    {
        Main,
        CharFace,
        Building,
        Item,
        Dungeon,
    }

    /// <summary>
    /// Cache keyed first by TextureType, then by resource path. The same path requested under two
    /// types is stored separately in each category.
    /// </summary>
    private Dictionary<TextureType, Dictionary<string, Texture2D>> texMap
        = new Dictionary<TextureType, Dictionary<string, Texture2D>>();

    private Dictionary<Texture2D, TextureInfo> texInfo = new Dictionary<Texture2D, TextureInfo>();

    /// <summary>
    /// Creates the category on first use. A failed load logs a warning and is not cached, so the
    /// next request for that path tries Resources again.
    /// </summary>
    private Texture2D GetTexture(TextureType type, string path)
    {
        Dictionary<string, Texture2D> category = null;
        if (!texMap.TryGetValue(type, out category))
        {
            category = new Dictionary<string, Texture2D>();
            texMap[type] = category;
        }

        Texture2D tex = null;
        if (category.TryGetValue(path, out tex))
        {
            return tex;
        }

        tex = Resources.Load(path) as Texture2D;
        if (tex == null)
        {
            Debug.LogWarning("Failed to load texture : " + path);
            return null;
        }
        category[path] = tex;
        texInfo[tex] = new TextureInfo
        {
            texturePath = path,
            textureType = type,
        };

        return tex;
    }

    private Sprite CreateSprite(TextureType type, string path)
    {
        Texture2D texture = GetTexture(type, path);
        if (texture == null)
        {
            return null;
        }
        // The sprite covers the whole texture, with its pivot at the center, and uses the shared
        // pixels-per-unit value.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), SharedConstants.PPU);

        return sprite;
    }

    public Sprite CreateSprite(Image destImage, TextureType type, string path)
    {
        DeleteSprite(destImage.sprite);

        // If the load failed, this assigns null and the image is left with no sprite.
        destImage.sprite = CreateSprite(type, path);

        return destImage.sprite;
    }

    /// <summary>
    /// Counts cache entries across all categories, so a texture stored under two types counts
    /// twice.
    /// </summary>
    public int GetLoadedTextureCount()
    {
        int totalCount = 0;
        foreach (var categoryKvp in texMap)
        {
            totalCount += categoryKvp.Value.Count;
        }
        return totalCount;
    }

    public void DeleteSprite(Sprite sprite)
    {
    } 

    /// <summary>
    /// Returns early for a null image or an image with no sprite. Otherwise it passes the sprite
    /// on, then clears image.sprite.
    /// </summary>
    public void DeleteSprite(Image image)
    {
        if (image == null)
        {
            return;
        }

        if (image.sprite == null)
        {
            return;
        }

        DeleteSprite(image.sprite);

        image.sprite = null; 
    }

}
