/*
 * Grows while F is held and drifts along bubbleMove after release. On entering a trigger, it calls
 * Bubble() on the other collider's IBubbleable component if it has one, then destroys itself.
 */
using UnityEngine;

public class BubbleProjectile : MonoBehaviour
{
    private bool isScaling;
    public Vector3 scaleIncrease = new Vector3(10, 10, 10);
    public Vector3 bubbleMove = new Vector3(1f, 0f, 0f);
    private bool isMoving;
    private bool canShoot;


    void Update()
    {
       if(Input.GetKeyDown(KeyCode.F))
        {
            isScaling = true;
            isMoving = false;
        }
        if (!isMoving && isScaling)
        {
            transform.localScale += scaleIncrease * Time.deltaTime;
        }

        if (Input.GetKeyUp(KeyCode.F))
        {
            isScaling = false;
            isMoving = true;
            return;
        }
        else if (isMoving)
        {
            transform.localPosition += bubbleMove * Time.deltaTime;
        }
       
    }


    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent(out IBubbleable objToBubble))
        {
            objToBubble.Bubble();
        }

        // Destruction sits outside the check, so touching any trigger collider removes the
        // projectile, even one without IBubbleable.
        Destroy(this.gameObject);
    }
}
