/*
 * Tracks whether the orange and green portals are both active. When CheckVictory finds both, it
 * records the win and fades to black into the next scene in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VictoryChecker : Singleton<VictoryChecker>
{
    private bool mVictory = false;
    public bool PortalOrangeActive = false;
    public bool PortalGreenActive = false;

    public bool Victory { get { return mVictory; } }

    public void CheckVictory()
    {
        if (PortalOrangeActive && PortalGreenActive)
        {
            mVictory = true;
            // From scene 2, the fade loads scene 3.
            int buildIndex = SceneManager.GetActiveScene().buildIndex+1;
            SceneTransition.Fade(buildIndex, Color.black, 1);
        }
    }

    /// <summary>
    /// Only sets the flag; victory is tested only when CheckVictory is called.
    /// </summary>
    public void TogglePortalOrange(bool status)
    {
        PortalOrangeActive = status;
    }

    public void TogglePortalGreen(bool status)
    {
        PortalGreenActive = status;
    }
}
