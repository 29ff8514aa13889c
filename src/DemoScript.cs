using UnityEngine;

public class DemoScript : MonoBehaviour
{
    public string scene;
    public Color loadToColor = Color.white;


    /// <summary>
    /// IMGUI button, 100 by 30 pixels, in the top-left corner, starting a fade to the named scene.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 30), "Start"))
        {
            Initiate.Fade(scene, loadToColor, 0.5f); // Change as many params as you want: Initiate.Fade("desert level", Color.blue, 3.0f);
        }
    }

}
