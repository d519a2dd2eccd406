using UnityEngine;

public class AreaSetterTestMouse : MonoBehaviour
{
    public SpriteRenderer  spriteRenderer;
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Color color = GetColorFromSprite(spriteRenderer.sprite);
            Debug.Log("Pixel Color: " + color);
        }
    }

    Color GetColorFromSprite(Sprite sprite)
    {
        Vector2 worldMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (spriteRenderer.bounds.Contains(worldMousePos))
        {
            Vector2 localMousePos = spriteRenderer.transform.InverseTransformPoint(worldMousePos);

            Rect textureRect = sprite.textureRect;
            float pixelsPerUnit = sprite.pixelsPerUnit;

            // Local position is in units from the pivot, so the pivot is taken as the sprite's
            // centre. Example: 100 pixels per unit, 200-pixel width, local x 0.5 gives 0.5*100 +
            // 100 = pixel 150, past the rect's own offset in an atlas; the last pixel is rect max - 1.
            int pixelX = Mathf.FloorToInt(textureRect.x + localMousePos.x * pixelsPerUnit + textureRect.width * 0.5f);
            int pixelY = Mathf.FloorToInt(textureRect.y + localMousePos.y * pixelsPerUnit + textureRect.height * 0.5f);

            pixelX = Mathf.Clamp(pixelX, (int)textureRect.xMin, (int)textureRect.xMax - 1);
            pixelY = Mathf.Clamp(pixelY, (int)textureRect.yMin, (int)textureRect.yMax - 1);
            return sprite.texture.GetPixel(pixelX, pixelY);
        }
        else
        {
            return Color.clear;
        }
    }
}
