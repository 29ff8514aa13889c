using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Made by Initiate.Fade. Once start is set, fades fadeColor in over the screen by fadeDamp per
/// second, loads fadeScene by name, then fades back out and destroys itself.
/// </summary>
public class Fader : MonoBehaviour
{
    public bool start = false;
    public float fadeDamp = 0.0f;
    public string fadeScene;
    public Color fadeColor;

    private bool mFadingIn = false;
    private float mAlpha = 0.0f;
    private Texture2D mFadeTexture;

    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnGUI()
    {
        if (!start)
        {
            return;
        }

        // OnGUI runs for several events a frame; the fade advances once, on the repaint.
        if (Event.current.type == EventType.Repaint)
        {
            mAlpha += (mFadingIn ? -fadeDamp : fadeDamp) * Time.deltaTime;
        }
        mAlpha = Mathf.Clamp(mAlpha, 0.0f, 1.0f);

        GUI.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, mAlpha);
        // Made once for the whole fade, not on each GUI event.
        if (mFadeTexture == null)
        {
            mFadeTexture = new Texture2D(1, 1);
            mFadeTexture.SetPixel(0, 0, fadeColor);
            mFadeTexture.Apply();
        }
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mFadeTexture);
        if (!mFadingIn && mAlpha == 1)
        {
            SceneManager.LoadScene(fadeScene);
            // Kept across the load so the same object fades the new scene in.
            DontDestroyOnLoad(gameObject);
        }
        else if (mFadingIn && mAlpha == 0)
        {
            Destroy(mFadeTexture);
            Destroy(gameObject);
        }
    }

    private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        mFadingIn = true;
    }
}
