/*
 * Keeps one camera framing every object tagged Player from a fixed tilt, with a short random shake
 * on request. Start collects the players. Each Update either computes a target point in
 * CalcCameraProperties or jitters the camera in ShakeHandeler. FixedUpdate moves toward that
 * target plus the offsets only while not shaking. AddCamShake switches the state to SHAKE, and
 * ShakeHandeler switches it back once the amount runs out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    #region variables
    #region enums
    public enum CameraStates {
        ISOMETRIC_SMASH, SHAKE
    }

    #endregion

    #region editVariables
    [Header("Offsets")]
    [SerializeField]
    private float xOffset;
    [SerializeField]
    private float yOffset = 10f;
    [SerializeField]
    private float zOffset = -30f;

    [Header("Limits")]
    [SerializeField]
    private float edgeBufferHeight = 10f;
    [SerializeField]
    private float edgeBufferWidth = 10f;
    
    [SerializeField]
    private float shakeStabilizer = 0.15f;
    [Header("Shaking")]
    private float shake = 0f;
    private bool isShaking = false;
    private Vector3 storedForShake;

    [Header("Movement")]
    public float camSpeed = 5f;

    [Header("Objects To Follow")]
    Vector3 DesiredPos;
    #endregion

    #region components
    [Header("Components")]
    [SerializeField]
    private Camera cam;
    private Transform transform;
    private CameraStates camState;
    #endregion

    public List<Transform> Players;

    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its own GameObject.
    /// </summary>
    public static CameraController GameCam;

    #endregion

    #region default_methods

    void Awake()
    {

        if (GameCam == null)
        {
            GameCam = this;
        }else{
            Destroy(this.gameObject);
        }

        transform = this.GetComponent<Transform>();
        // CalcCameraProperties feeds this 45-degree x tilt into DistanceCalcCos, so changing it
        // changes the computed depth too.
        transform.rotation = Quaternion.Euler(45f,-180f,0);


    }

    void Start()
    {
        if(cam == null) cam = Camera.main;

        GameObject[] tPlayers = GameObject.FindGameObjectsWithTag("Player");

        Players = new List<Transform>();

        for (int i = 0; i < tPlayers.Length; i++)
        {
            Players.Add(tPlayers[i].GetComponent<Transform>()); 
        }
    }

    // Update is called once per frame
    void Update()
    {
        // CalcCameraProperties calls First and Last on the player list, which throw on an empty
        // sequence, so nothing runs until players exist.
        if(Players.Count <= 0) return;

        switch (camState)
        {
            case CameraStates.ISOMETRIC_SMASH:
            CalcCameraProperties();
            break;
            case CameraStates.SHAKE:
            ShakeHandeler();
            break;
            default:
            Debug.Log("Reached default in enum state-machine: CameraController, running mode ISOMETRIC_SMASH");
            CalcCameraProperties();
            break;
        }

    }

    void FixedUpdate()
    {
        switch (camState)
        {
            case CameraStates.ISOMETRIC_SMASH:
            if(!isShaking){
                // Steps at most camSpeed units per fixed step toward the average player point plus
                // the offsets. With camSpeed 5, a 12-unit gap closes in three steps.
                transform.position = Vector3.MoveTowards(transform.position,new Vector3(DesiredPos.x+xOffset,DesiredPos.y+yOffset,DesiredPos.z+zOffset), camSpeed);
            }
            break;
            case CameraStates.SHAKE:
            // The shake writes the position itself in Update, so there is no follow movement here.
            break;
            default:
            Debug.Log("Reached default in enum state-machine: CameraController, running mode ISOMETRIC_SMASH");
            transform.position = Vector3.MoveTowards(transform.position,new Vector3(DesiredPos.x+xOffset,DesiredPos.y+yOffset,DesiredPos.z+zOffset), camSpeed);
            break;
        }
    }
    #endregion

    #region public_methods
    /// <summary>
    /// A new call replaces any remaining amount rather than adding to it.
    /// </summary>
    public void AddCamShake(float amount){
        camState = CameraStates.SHAKE;
        shake = amount;
    }
    #endregion

    #region private_methods
    private void ShakeHandeler(){

        if(shake > 0){
            if(!isShaking){
                // The position at the start of a shake is kept so that each jitter is an offset
                // from it, not from the previous jitter.
                storedForShake = transform.position;
            }
            isShaking = true;
            transform.position = new Vector3(storedForShake.x+Random.Range(-shake,shake),storedForShake.y,storedForShake.z+Random.Range(-shake,shake));
            // With amount 1 and shakeStabilizer 0.15, seven frames shake at 1, 0.85 and so on down
            // to 0.10 before the amount drops below zero.
            shake -= shakeStabilizer;
        }else{
            isShaking = false;
            // The camera stays at its last jittered spot until FixedUpdate moves it back toward
            // the target.
            camState = CameraStates.ISOMETRIC_SMASH;
        }

    }

    private void CalcCameraProperties()
    {

        //Get the average pos for our players to set the cameras desired position:
        DesiredPos = Vector3.zero;

        //CAMERA FOV
        float increment = 0;

        float yMod = edgeBufferHeight;

        var zOrder = Players.OrderByDescending(p =>p.position.z);
        var xOrder = Players.OrderByDescending(p => p.position.x);

        // The group's spread along z and x is the largest coordinate minus the smallest.
        float zSpace = zOrder.First().position.z - zOrder.Last().position.z;
        float xSpace = xOrder.First().position.x - xOrder.Last().position.x;

        // A deeper group lowers the height buffer by half its depth.
        yMod -= zSpace*.5f;

       //calc height for camera
       var Hincrement = (-(zSpace + 5f) / 2f) / Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad) - yMod;
       var Wincrement = ((-(xSpace / cam.aspect + 5f)) / 2) / Mathf.Tan(cam.fieldOfView * .5f * Mathf.Deg2Rad) - edgeBufferWidth;
       // Each term is the negated height that fits the span plus 5 units into the field of view.
       // The more negative term wins, so the larger need sets the height. Example: fov 60 (tan 30
       // ≈ 0.577), zSpace 10, xSpace 0 and both buffers 10 give yMod 5, Hincrement ≈ −18 and
       // Wincrement ≈ −14.3, so the height becomes 18.
       increment = (Hincrement < Wincrement) ? Hincrement : Wincrement;   

        //stop camera from zooming too close
        var yOrder = Players.OrderByDescending(p => p.position.y);
        Transform lowestPlayer = yOrder.Last();
        // Pull-back depth is the camera's height above the lowest player, divided by the cosine of
        // the x tilt, and is added to the target z.
        float zDistance = DistanceCalcCos(transform.rotation.eulerAngles.x, (transform.position.y - lowestPlayer.position.y));

        for (int i = 0; i < Players.Count; i++)
        {
            DesiredPos += Players[i].position;
        }

        // Keeps the height at 10 or more.
        if (increment > -10){
            increment = -10;
        }
        
        DesiredPos = DesiredPos / Players.Count;
        

        // increment is negative, so this yields a positive height; the players' average y is
        // discarded.
        DesiredPos.y = -increment;
        DesiredPos.z += zDistance;

    }

    /// <summary>
    /// Divides the known distance by the cosine of angle, given in degrees as eulerAngles reads.
    /// </summary>
    private float DistanceCalcCos(float angle, float distanceKnown){
        // With angle 45 and distanceKnown 10, this returns about 14.14.
        float distanceSought = (distanceKnown / Mathf.Cos(angle * Mathf.Deg2Rad));
        return distanceSought;
    }
    #endregion
}
