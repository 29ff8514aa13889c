/*
 * Lets a player launch the other player. While the button is held, its own movement stops and an
 * aim marker shows. Releasing the button inside a pwr_trigger zone starts the launch animation and
 * hands the other player's Movement_Character a velocity. LaunchFinisher clears the Launching flag
 * afterwards.
 */
using UnityEngine;

public class Ability_Throw : MonoBehaviour
{
    private Vector3 target;
    Vector3 direction;
    [SerializeField] private GameObject otherPlayer;
    Movement_Character otherMovement;
    [SerializeField] private float tossStrenght = 1f, tossAngle = 1f;
    bool rdy;
    [SerializeField] private Animator animator;
    [SerializeField] private GameObject aim;
    [SerializeField] Movement_Character dis;

    // Start is called before the first frame update
    void Start()
    {
        otherMovement = otherPlayer.GetComponent<Movement_Character>();
        // Replaces any inspector value with this object's own Movement_Character.
        dis = GetComponent<Movement_Character>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButtonUp("RB_1") && rdy){
            rdy = false;
            animator.SetBool("Launching",true);
            direction = transform.forward;
            direction.y += tossAngle;
            // Forward is tilted up by tossAngle and rescaled: forward (0,0,1) with tossAngle 1
            // gives (0,0.71,0.71) times tossStrenght.
            direction = direction.normalized*tossStrenght;
            otherMovement.GetThrown(direction);
        }

        // On the release frame the button reads as up, so movement comes back in the same Update
        // as the throw.
        if(Input.GetButton("RB_1")){
            aim.active = true;
            dis.canmove = false;
        }else{
            aim.active = false;
            dis.canmove = true;
        }
    }

    void OnTriggerEnter(Collider other){
        if(other.gameObject.tag == "pwr_trigger")
            rdy = true;
    }
    void OnTriggerExit(Collider other){
        if(other.gameObject.tag == "pwr_trigger")
            rdy = false;
    }
}
