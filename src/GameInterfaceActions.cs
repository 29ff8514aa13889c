using UnityEngine;

/// <summary>
/// The game's UI actions.
/// </summary>
public class GameInterfaceActions : MonoBehaviour
{
    [SerializeField]
    private GameObject mGameOverMenu;

    public void GameOver()
    {
        mGameOverMenu.SetActive(true);
    }
}
