using UnityEngine;

public class ResizeScreen : MonoBehaviour
{
    float GetWindowaspect()
    {
        return (float)Screen.width / Screen.height; // current game resolution (i.e. the screen we are in)
    }

    float GetTargetaspect()
    {
        return 16.0f / 9.0f;  // target game resolution (this could be 4.0f / 3.0f - old-fashioned game)
    }
    
    /// <summary>
    /// Returns a normalized viewport rect that keeps a 16:9 picture. A narrower window gets bars at
    /// the top and bottom. For example, a 4:3 window gives 1.333 / 1.778 = 0.75, so the height is
    /// 0.75 and y is 0.125. A wider window gets side bars instead.
    /// </summary>
    Rect GetNewRect(float targetaspect, float windowaspect, Rect CurrentRect)
    {
        var scaleheight = windowaspect / targetaspect;
        var gameRect = CurrentRect;

        if (scaleheight < 1) // We need to use letterboxing (black bars at the top and bottom)
        {
            gameRect.width = 1;
            gameRect.height = scaleheight;
            gameRect.x = 0;
            gameRect.y = (1 - scaleheight) / 2;
        }
        else // We need to use pillarboxing (black bars on the side)
        {
            float
                scalewidth = 1 / scaleheight;

            gameRect.width = scalewidth;
            gameRect.height = 1;
            gameRect.x = (1 - scalewidth) / 2;
            gameRect.y = 0;
        }
        return gameRect;
    }
    void RefreshRectOfCamera(Camera camera)
    {
        camera.rect = GetNewRect(GetTargetaspect(), GetWindowaspect(), camera.rect); // set camera viewport rectangle to only show in the letterbox area.        
    }
    
    /// <summary>
    /// The rect is set once at start, so resizing the window afterwards does not update it.
    /// </summary>
    void Start()
    {
        RefreshRectOfCamera(GetComponent<Camera>());
    }
}
