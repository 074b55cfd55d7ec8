using UnityEngine;

/// <summary>
/// Stretches the "bg1" background texture to fill the screen at any resolution.
/// </summary>
public class CarSelectionSceneMultiresolution : MonoBehaviour
{
    GUITexture texture1, texture2;

    // Use this for initialization
    void Start()
    {
        Screen.orientation = ScreenOrientation.Landscape;
        texture1 = GameObject.FindGameObjectWithTag("bg1").guiTexture;
        // The inset is centred on the texture's position, so a half-screen negative offset with
        // full-screen size covers the whole screen.
        Rect tempRect = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
        texture1.pixelInset = tempRect;
    }

    // Update is called once per frame
    void Update()
    {


    }




}
