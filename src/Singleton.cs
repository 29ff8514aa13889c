using UnityEngine;

/// <summary>
/// Instance is the scene's T, or a new object named after T when the scene has none. Not kept across
/// scene loads, so each scene starts with its own.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<T>();
                if (mInstance == null)
                {
                    mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return mInstance;
        }
    }
}
