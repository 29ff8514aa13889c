/*
 * Tints a renderer's material between its starting colour and red by a fraction; CharacterDamage
 * supplies the drained part of the shield.
 */
using UnityEngine;

public class ShieldBreakGraphic : MonoBehaviour
{
    [SerializeField] private Renderer shieldRenderer;
    Vector4 flawlessColor;
    Vector4 breakColor = Color.red;
    
    
    // Start is called before the first frame update
    void Start()
    {
        flawlessColor = shieldRenderer.material.color;
    }

    public void ChangeColor(Vector4 targetColor) {
        shieldRenderer.material.color = targetColor;
    }

    public void ChangeColor(float breakPercentage)
    {
        // Linear blend: 0 keeps flawlessColor, 1 gives red and 0.5 gives the midpoint.
        ChangeColor(flawlessColor - (breakPercentage * (flawlessColor - breakColor)));
    }
}
