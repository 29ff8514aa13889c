/*
 * Flips a chosen object's active state on a fixed period after an initial delay. It disables
 * itself when the target is missing or is its own object.
 */
using UnityEngine;

public class ActivateInterval : MonoBehaviour
{
    [Header("Object to be activated periodically. NOT THIS! Set to a child or some shit.")]
    [SerializeField]
    GameObject activationObject;
    
    [SerializeField]
    float activationIntervalInSeconds = 2.0f;
    [SerializeField]
    float activationDelay;

    //Activation time tracker
    float lastActivationTime;



    // Start is called before the first frame update
    void Start()
    {
        CheckActiveObject();
        // The first flip comes after the delay plus one interval. With delay 1 and interval 2 from
        // time 0, it comes just past 3 seconds, then every 2 seconds.
        lastActivationTime = Time.time + activationDelay;
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame so that a target changed at runtime is caught too.
        CheckActiveObject();
        //Activate the object in specified interval
        if(lastActivationTime + activationIntervalInSeconds < Time.time){
            ToggleActiveObject();
            lastActivationTime = Time.time;
        }
    }

    void ToggleActiveObject(){
        activationObject.SetActive(!activationObject.activeSelf);
    }

    void CheckActiveObject(){
        // Toggling its own object would deactivate it and stop Update, so it could never turn back
        // on.
        if(activationObject == this.gameObject){
            Debug.Log("Interval activation set to script parent. Deactivating script.");
            this.enabled = false;
        }

        if(activationObject == null){
            this.enabled = false;
            Debug.Log("ActivationInterval script in " + this.gameObject.name + " has no object assigned. Disabling script.");
        }
    }   
}
