/*
 * Calls Bubble() on any IBubbleable it touches, then destroys itself whether or not one was found.
 */
using UnityEngine;

public class Bubblecollison : MonoBehaviour
{
    
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent(out IBubbleable objToBubble))
        {
            objToBubble.Bubble();
        }
        
        Destroy(this.gameObject);
    }
}
