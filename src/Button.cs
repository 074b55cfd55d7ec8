/*
 * A sprite button that shows texture2 while pressed inside its on-screen box and texture1 after
 * release. A release inside the box raises TouchDown_Click_Event. Update does this every frame
 * unless MainMenuSceneScript.disableButtons is set, testing a top-down mouse point against the box
 * createRect rebuilds around the object's current screen position.
 */
using UnityEngine;
using System;

public class Button : MonoBehaviour
{
    public event Action TouchDown_Click_Event;

    public Sprite texture1;
    public Sprite texture2;
    SpriteRenderer render;

    iTween.EaseType easeType;
    // Use this for initialization
    void Start()
    {
        Screen.orientation = ScreenOrientation.Landscape;
        render = gameObject.GetComponent<SpriteRenderer>();
        if (render != null)
        {
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (!MainMenuSceneScript.disableButtons)
        {
            // Flips y so the point uses the same top-left origin as the Rect built by createRect.
            Vector2 v1 = new Vector2(Input.mousePosition.x, Screen.height - (Input.mousePosition.y));

            if (Input.GetMouseButtonDown(0))
            {
                if (createRect().Contains(v1))
                {
                    render.sprite = texture2;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Any release restores texture1, and the event depends only on where the release
                // lands, not where the press began.
                render.sprite = texture1;
                if (createRect().Contains(v1))
                {
                    if (TouchDown_Click_Event != null)
                    {
                        TouchDown_Click_Event();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Centres a box on the object's screen point, sized from the sprite through Utils.getX and
    /// Utils.getY. Example: the point is (400, 300) on a 600-high screen and the scaled sizes are
    /// 100 and 50, so the box starts at x 350 and y 600-300-25 = 275.
    /// </summary>
    Rect createRect()
    {
        Rect borderBox = new Rect((Camera.main.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width) / 2),
                        (Screen.height - Camera.main.WorldToScreenPoint(transform.position).y - Utils.getY(render.sprite.rect.height) / 2),
                         Utils.getX(render.sprite.rect.width),
                        Utils.getY(render.sprite.rect.height));

        return borderBox;
    }
}
