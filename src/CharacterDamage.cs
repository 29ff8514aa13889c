/*
 * Gives a player a shield that is up while a button is held, drains while in use and recharges
 * when released. Touching a lethal trigger ends the game. Update drives the charge and passes the
 * drained fraction to ShieldBreakGraphic for its tint. OnTriggerEnter checks the shield state
 * before calling DieGruesomely, which hides the player and calls the game-over action.
 */
using UnityEngine;

public class CharacterDamage : MonoBehaviour
{
    [Header("Reference to pause menu object")]
    [SerializeField] private GameObject gameOverMenu;
    [SerializeField] private GameObject shieldRoot;
    [SerializeField] private GameInterfaceActions gameUiInterfaceActionObject;
    [SerializeField] private ShieldBreakGraphic shieldBreakScript;

    [Header("Shield properties.")]
    [SerializeField]
    private bool canEnableShield = true;
    [SerializeField]
    private float shieldDurationMax = 3f;
    [SerializeField]
    private float shieldDrainPerSecond = 1f;
    [SerializeField]
    private float shieldRechargePerSecond = 1f;
    
    private bool shieldEnabled;
    private float shieldChargeDuration;
    [Header("Input settings")]
    [SerializeField]
    private string shieldButton = "RB_1";

    void Start()
    {
        if (shieldRoot != null)
        {
            shieldChargeDuration = shieldDurationMax;
            shieldRoot.SetActive(false);

            // A zero maximum would make the tint fraction 0/0, so the shield is turned off
            // instead.
            if (shieldDurationMax <= 0) {
                canEnableShield = false;
            }
        }

        if (gameOverMenu == null) {
            Debug.Log(this.name+ " has no menu object assigned! Assign game over menu or there will be an error when " +this.name+" dies horribly. Not if, but when.");
        }
        
    }

    void Update() {

        if (canEnableShield) {
            //Shield duration handeling:
            if (Input.GetButton(shieldButton)) {
                // An empty shield is raised and dropped again within this same Update, so it gives
                // no cover until it recharges.
                EnableShield();
            }
            else {
                DisableShield();
            }

            //Decreasr or recharge sheild over time
            if (shieldEnabled) {
                // With shieldDurationMax 3 and a drain of 1 per second, a full shield lasts 3
                // seconds of holding. At a recharge of 1 per second it refills from empty in 3
                // seconds.
                shieldChargeDuration -= Time.deltaTime * shieldDrainPerSecond;
                if (shieldChargeDuration <= 0.0f) {
                    shieldChargeDuration = 0f;
                    DisableShield();
                }
            }
            else {
                shieldChargeDuration += shieldRechargePerSecond * Time.deltaTime;
                if (shieldChargeDuration >= shieldDurationMax) {
                    shieldChargeDuration = shieldDurationMax;
                }
            }

            // The argument is the drained part: 0 at full charge, 1 when empty.
            shieldBreakScript.ChangeColor((shieldDurationMax - shieldChargeDuration) / shieldDurationMax);
        }


    }
    void OnTriggerEnter(Collider other) {
        //If shield is enabled, impartial to incoming damage
        if (other.gameObject.name == "Firewall" || (!shieldEnabled && other.tag == "LethalOnTouch"))
        {
            Debug.Log(this.name + " entering lethal trigger.");
            DieGruesomely();
        }
    }

    void DieGruesomely()
    {
        this.gameObject.SetActive(false);
        gameUiInterfaceActionObject.GameOver();
    }

    void EnableShield() {
        // Without a shield object the flag never turns on, so only the recharge branch runs and
        // every lethal trigger kills.
        if (shieldRoot == null) return;

        shieldEnabled = true;
        shieldRoot.SetActive(true);
    }

    void DisableShield() {
        if (shieldRoot == null) return;

        shieldEnabled = false;
        shieldRoot.SetActive(false);
    }

    public float ShieldPercentage {
        get {
            if(shieldDurationMax != 0)
                return Mathf.Round((shieldChargeDuration / shieldDurationMax)*100f);
            return 0;
        }        
    }
}
