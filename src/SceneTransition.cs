/*
 * Fades the screen to a solid colour, loads another scene by build index, then fades back in,
 * lowering and raising every VolumeScaler with the fade. Fade creates a host object and calls
 * Initialize. OnGUI moves mFade from 0 to 1, then loads the scene and keeps the host alive. The
 * sceneLoaded handler reverses the direction and silences the new scene's scalers. OnGUI then
 * fades back to 0 and destroys the host.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransition : MonoBehaviour
{
    private bool mFadingOut = false;
    private int mNewScene;
    private Color mFadeColor;
    private float mFadeTime;
    private float mFadeRate;
    private float mFade;
    private Texture2D mFadeTexture;

    private VolumeScaler[] mVolumeScalers;
    private float[] mStartingVolumeScale;

    public static void Fade(int SceneIndex, Color Color, float Time)
    {
        GameObject GO = new GameObject();
        GO.name = "SceneTransitionGO";
        SceneTransition Transition = GO.AddComponent<SceneTransition>();
        Transition.Initialize(SceneIndex, Color, Time);
    }

    private void Initialize(int SceneIndex, Color Color, float Time)
    {
        mFadingOut = true;
        mNewScene = SceneIndex;
        mFadeColor = Color;
        mFadeTime = Time;
        // Fade per second: a 1-second fade adds 1 per second, and a 2-second fade adds 0.5.
        mFadeRate = 1.0f / mFadeTime;
        mFade = 0.0f;
        // Made once for the whole fade, not on each GUI event.
        mFadeTexture = new Texture2D(1, 1);
        mFadeTexture.SetPixel(0, 0, mFadeColor);
        mFadeTexture.Apply();

        SetupVolumeScaling();
    }

    private void SetupVolumeScaling()
    {
        mVolumeScalers = FindObjectsOfType<VolumeScaler>();
        mStartingVolumeScale = new float[mVolumeScalers.Length];

        for (int i = 0; i < mStartingVolumeScale.Length; ++i)
        {
            // SetVolumeScale overwrites each scaler's own local scale, so the starting values are
            // kept here to scale from instead of compounding.
            mStartingVolumeScale[i] = mVolumeScalers[i].LocalVolumeScale;
        }
    }

    private void SetVolumeScaling(float VolumeScaling)
    {
        for (int i = 0; i < mVolumeScalers.Length; ++i)
        {
            mVolumeScalers[i].SetVolumeScale(VolumeScaling * mStartingVolumeScale[i]);
        }
    }

    private void OnEnable()
    {
        // AddComponent runs OnEnable before Initialize, so the handler is registered well before
        // the load finishes.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnGUI()
    {
        // OnGUI runs for several events a frame; the fade advances once, on the repaint.
        if (Event.current.type == EventType.Repaint)
        {
            if (mFadingOut)
            {
                mFade += mFadeRate * Time.deltaTime;
            }
            else
            {
                mFade -= mFadeRate * Time.deltaTime;
            }
        }

        mFade = Mathf.Clamp(mFade, 0.0f, 1.0f);

        // At mFade 0.25 the overlay alpha is 0.25 and each scaler plays at 0.75 of its starting
        // scale.
        float Scaling = 1.0f - mFade;
        SetVolumeScaling(Scaling);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, mFade);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mFadeTexture);
        if (mFadingOut && mFade == 1)
        {
            Debug.Log(mNewScene);
            SceneManager.LoadScene(mNewScene);
            // Without this, the host would go with the old scene and the fade-in would never run.
            DontDestroyOnLoad(gameObject);
        }
        else if (!mFadingOut && mFade == 0)
        {
            Destroy(mFadeTexture);
            Destroy(gameObject);
        }
    }

    private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        mFadingOut = false;
        SetupVolumeScaling();
        // The new scene's scalers start silent and rise as mFade returns to 0.
        SetVolumeScaling(0.0f);
    }
}
