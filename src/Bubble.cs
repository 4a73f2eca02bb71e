/*
 * Grows the bubble while F is held and drifts it along bubbleMove once F is released. When its
 * trigger touches an object tagged food, it spawns objectToSpawn at spawnAtObject (only if both
 * are set) and then destroys both objects.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
    private bool isScaling;
    private bool isMoving;
    private bool canShoot;
    public Vector3 scaleIncrease = new Vector3(10, 10, 10);
    public Vector3 bubbleMove = new Vector3(1f, 0f, 0f);    
    public GameObject objectToSpawn;
    public GameObject spawnAtObject;

    void Start()
    {
        
    }

    void Update()
    {


        if (Input.GetKeyDown(KeyCode.F))
        {
            isScaling = true;
            isMoving = false;
        }


        if (!isMoving && isScaling)
        {
            // Growth is per second: with the default 10 per axis and a 0.02 s frame, each axis
            // grows by 0.2.
            transform.localScale += scaleIncrease * Time.deltaTime;
        }

        if (Input.GetKeyUp(KeyCode.F))
        {
            isScaling = false;
            isMoving = true;
            // The return skips movement on the release frame, so drifting starts one frame later.
            return;
        }
        else if (isMoving)
        {
            transform.localPosition += bubbleMove * Time.deltaTime;
        }
        
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("food"))
        {
            if (objectToSpawn != null && spawnAtObject != null)
            {
                Instantiate(objectToSpawn, spawnAtObject.transform.position, spawnAtObject.transform.rotation);
            }
            Destroy(other.gameObject);
            Destroy(this.gameObject);
        }
    }
}
