/*
 * Keeps a fog texture in which revealed areas are painted black, draws it through several fog
 * sprites and copies it into a sprite mask. Awake clears the texture, measures its world size and
 * builds the fog sprites, each with its own speed and alpha. A saved image, if one exists, then
 * replaces the texture. MakeHole turns a world position into pixels, paints a filled circle,
 * refreshes the mask copy and tweens every fog material towards the new image. SaveFog and
 * DeleteFog write and remove that saved image.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class FogOfWar : MonoBehaviour
{
    public Texture2D fogOfWarTexture;
    public Texture2D fogOfWarPrevTexture;
    public SpriteMask spriteMask;
    /// <summary>
    /// Size of the fog texture in world units, at the 100 pixels per unit used for every sprite
    /// here, times the object's local scale.
    /// </summary>
    private Vector2 worldScale;
    private Vector2Int pixelScale;
    private CameraController cameraController;
    // Dbug
    public SpriteRenderer fowTestSprite;
    /// <summary>
    /// Multiplier applied to every hole radius in MakeHole; 1.2 makes each hole 20% wider than
    /// requested.
    /// </summary>
    public float radius = 1.2f;

    [SerializeField] private GameObject fogImagePrefab;
    [SerializeField] private List<float> fogImageSpeedPreset = new List<float> { 0.05f, 0.10f, 0.15f, 0.2f };
    [SerializeField] private List<float> fogImageAlphaPreset = new List<float> { 0.9f, 0.8f, 0.7F, 0.6f };
    [SerializeField] private int fogImageCount;
    /// <summary>
    /// Seconds; each fog transition tween lasts 90% of this.
    /// </summary>
    public float UpdateInterval = 2f;

    private List<SpriteRenderer> fogImageList = new List<SpriteRenderer>();
    public float fogScale = 1f;
    public float fogSpeed = 1f;
    public Material fogMaterial;

    [SerializeField]
    private Texture testShaderTexture;

    [Header("Save")]
    private string savedFileName = "fogOfWar.png";

    /// <summary>
    /// Copy of the fog texture that backs the sprite mask; it is created on the first hole and
    /// overwritten in place afterwards.
    /// </summary>
    private Texture2D reusableTexture;


    public void Awake()
    {
        pixelScale.x = fogOfWarTexture.width;
        pixelScale.y = fogOfWarTexture.height;
        worldScale.x = pixelScale.x / 100f * transform.localScale.x;
        worldScale.y = pixelScale.y / 100f * transform.localScale.y;
        // Every pixel starts clear, and MakeHole paints revealed pixels black, so clear marks
        // pixels that no hole has reached.
        for (int x = 0; x < pixelScale.x; x++)
        {
            for (int y = 0; y < pixelScale.y; y++)
            {
                fogOfWarTexture.SetPixel(x, y, Color.clear);
            }
        }
        fogOfWarTexture.Apply();
        cameraController = Camera.main.GetComponent<CameraController>();

        InitFogGraphics();        
    }


    private void InitFogGraphics()
    {
        // Without braces only DeleteFog is conditional: unless a save is being loaded, the stored
        // image is removed, so LoadTexture finds nothing and the cleared texture stays.
        if(!SaveManager.Instance.isLoadSavedFile)
        DeleteFog();
        // One fog sprite per speed preset; the alpha list is indexed with modulo, so a shorter
        // alpha list wraps around.
        for (int i = 0; i < fogImageSpeedPreset.Count; i++)
        {
            fogImageList.Add(Instantiate(fogImagePrefab, transform).GetComponent<SpriteRenderer>());
            fogImageList[i].sprite = Sprite.Create(fogOfWarTexture, new Rect(0, 0, fogOfWarTexture.width, fogOfWarTexture.height), Vector2.one * 0.5f, 100);
            fogImageList[i].material = fogMaterial;
            // Reading Renderer.material gives each renderer its own material instance, so the
            // speed and alpha set here stay per sprite and leave fogMaterial itself unchanged.
            fogImageList[i].material.SetFloat("_speed", fogImageSpeedPreset[i % fogImageSpeedPreset.Count]);
            fogImageList[i].material.SetFloat("_alphaAmount", fogImageAlphaPreset[i % fogImageAlphaPreset.Count]);
        }
        // Same size and format as the fog texture, which Graphics.CopyTexture in CreateSprite
        // needs when it copies into this texture.
        fogOfWarPrevTexture = new Texture2D(fogOfWarTexture.width, fogOfWarTexture.height, fogOfWarTexture.format, fogOfWarTexture.mipmapCount > 1);
        SetFogImageList();
    }

    private void SetFogImageList()
    {
        foreach (var fogGraphics in fogImageList)
        {
            // Both slots start on the same image, so the two only differ after the first hole.
            fogGraphics.material.SetTexture("_MainTexture", fogOfWarTexture);
            fogGraphics.material.SetTexture("_BlendTargetTexture", fogOfWarTexture);
        }

        // Load Saved FOW Texture
        LoadTexture();
    }

    private void LoadTexture()
    {
        try
        {
            // ES3.LoadImage throws when the file is missing, and the catch keeps the current
            // textures; two separate loads give the current and previous textures independent
            // copies.
            fogOfWarTexture = ES3.LoadImage(savedFileName);
            fogOfWarPrevTexture = ES3.LoadImage(savedFileName);

            foreach (var fogGraphics in fogImageList)
            {
                fogGraphics.material.SetTexture("_MainTexture", fogOfWarTexture);
                fogGraphics.material.SetTexture("_BlendTargetTexture", fogOfWarTexture);
            }
        }
        catch
        {
            Debug.Log("Saved FOW texture was not found");
        }
    }

    private Vector2Int WorldToPixel(Vector2 position)
    {
        Vector2Int pixels = Vector2Int.zero;
        var x = position.x - transform.position.x;
        var y = position.y - transform.position.y;

        // The object's position maps to the texture centre. Example: a 1000×500 texture at scale 1
        // gives 100 pixels per unit, so an offset of (2, -1) lands on pixel (700, 150).
        pixels.x = Mathf.RoundToInt((0.5f * pixelScale.x) + (x * (pixelScale.x / worldScale.x)));
        pixels.y = Mathf.RoundToInt((0.5f * pixelScale.y) + (y * (pixelScale.y / worldScale.y)));
        return pixels;
    }

    public void MakeHole(Vector2 position, float holeRadius)
    {
        Vector2Int pixelPosition = WorldToPixel(position);

        // World radius to pixels, scaled by radius: holeRadius 1 at 100 pixels per unit with
        // radius 1.2 gives 120 pixels.
        int pixelRadius = Mathf.RoundToInt(holeRadius * pixelScale.x / worldScale.x * radius);
        int radiusSquare = pixelRadius * pixelRadius;

        int textureWidth = fogOfWarTexture.width;
        int textureHeight = fogOfWarTexture.height;

        // The bounding box is clamped to the texture. A hole wholly outside it leaves min above
        // max, so the loops do nothing, yet Apply and CreateSprite still run.
        int xMin = Mathf.Max(pixelPosition.x - pixelRadius, 0);
        int xMax = Mathf.Min(pixelPosition.x + pixelRadius, textureWidth - 1);
        int yMin = Mathf.Max(pixelPosition.y - pixelRadius, 0);
        int yMax = Mathf.Min(pixelPosition.y + pixelRadius, textureHeight - 1);

        for (int y = yMin; y <= yMax; y++)
        {
            for (int x = xMin; x <= xMax; x++)
            {
                int deltaX = x - pixelPosition.x;
                int deltaY = y - pixelPosition.y;

                // Only pixels inside the circle are painted, turning the square box into a disc.
                if (deltaX * deltaX + deltaY * deltaY <= radiusSquare)
                {
                    fogOfWarTexture.SetPixel(x, y, Color.black);
                }
            }
        }

        fogOfWarTexture.Apply();

        CreateSprite();
    }

    private void CreateSprite()
    {
        // The mask reads its own copy rather than the live fog texture.
        if (reusableTexture == null)
        {
            reusableTexture = CreateTextureInstance(fogOfWarTexture);
        }
        else
        {
            UpdateTextureInstance(reusableTexture, fogOfWarTexture);
        }

        // One sprite on the reused texture serves every later hole.
        if (spriteMask.sprite == null || spriteMask.sprite.texture != reusableTexture)
            spriteMask.sprite = Sprite.Create(reusableTexture, new Rect(0, 0, reusableTexture.width, reusableTexture.height), Vector2.one * 0.5f, 100);
        
        foreach (var fogImage in fogImageList)
        {
            // For each fog material, _TransitionRate runs from 0 to 1 over 0.9 × UpdateInterval.
            // When it finishes, the current image is copied into the previous texture and set as
            // _MainTexture, so the next hole starts from this state.
            DOVirtual.Float(0, 1, UpdateInterval * 0.9f, (value) =>
                {
                    fogImage.material.SetFloat("_TransitionRate", value);
                })
                .SetEase(Ease.OutCirc)
                .OnComplete(() =>
                {
                    Graphics.CopyTexture(fogOfWarTexture, fogOfWarPrevTexture);
                    fogImage.material.SetTexture("_MainTexture", fogOfWarPrevTexture);
                });

        }
    }

    private Texture2D CreateTextureInstance(Texture2D sourceTexture)
    {
        Texture2D newTexture = new Texture2D(sourceTexture.width, sourceTexture.height, sourceTexture.format, sourceTexture.mipmapCount > 1);
        // GetPixels needs a readable source texture, since the copy goes through the CPU.
        newTexture.SetPixels(sourceTexture.GetPixels());
        newTexture.Apply();
        return newTexture;
    }

    private void UpdateTextureInstance(Texture2D targetTexture, Texture2D sourceTexture)
    {
        targetTexture.SetPixels(sourceTexture.GetPixels());
        targetTexture.Apply();
    }

    private void UpdateSpriteMask(Texture2D texture)
    {
        if (spriteMask.sprite == null)
        {
            spriteMask.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
        }
        else
        {
            Texture2D spriteTexture = spriteMask.sprite.texture;

            Color[] newPixels = texture.GetPixels();
            spriteTexture.SetPixels(newPixels);
            spriteTexture.Apply();
        }
    }

    public void SaveFog() 
    {
        // Saves under the same file name that LoadTexture reads and DeleteFog removes.
        ES3.SaveImage(fogOfWarTexture, savedFileName);
    }

    public void DeleteFog()
    {
        ES3.DeleteFile(savedFileName);
    }
}
