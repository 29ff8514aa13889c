/*
 * Raises activateEvent when the assigned correctBug object enters this trigger and deactivateEvent
 * when it leaves; any other collider is ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class ArrivedTrigger : MonoBehaviour
{
    [SerializeField] private UnityEvent activateEvent;
    [SerializeField] private UnityEvent deactivateEvent;
    [SerializeField] private GameObject correctBug; 
    
    public void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject == correctBug) {
            activateEvent.Invoke();
        }
    }

    public void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject == correctBug) {
            deactivateEvent.Invoke();
        }
    }
}
