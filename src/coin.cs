using UnityEngine;

public class coin : MonoBehaviour {

    public static float coins;

    // Use this for initialization
    void Start () {
        // The count is static, so every coin resets it when the scene starts.
        coins = 0;
    }
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Any collider entering picks the coin up and shakes the camera.
	/// </summary>
	void OnTriggerEnter(Collider other){
		Destroy (gameObject);
        coin.coins = coin.coins +1;
		CameraController.GameCam.AddCamShake(1f);
	}
}
