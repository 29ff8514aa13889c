/*
 * Scrolls the material's main texture offset at a constant rate.
 */
using UnityEngine;

public class FirewallGraphics : MonoBehaviour
{
    private Renderer myRenderer;

    [SerializeField]
    private float scrollSpeedX = 0.5f;
    [SerializeField]
    private float scrollSpeedY = 0;
    

    private void Awake()
    {
        myRenderer = GetComponent<Renderer>();
    }

    private void Update()
    {
        // The offset grows with total time: speed 0.5 gives an offset of 2 after 4 seconds.
        var offsetX = Time.time * scrollSpeedX;
        var offsetY = Time.time * scrollSpeedY;
        myRenderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }
}
