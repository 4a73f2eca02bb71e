/*
 * Moves the object through the waypoints in a loop at speed units per second, flipping the sprite
 * to face its horizontal direction.
 */
using UnityEngine;

public class MoveBetweenWaypoints : MonoBehaviour
{
    public Transform[] waypoints = new Transform[4];
    public float speed = 2f;

    private int currentWaypointIndex;
    private Rigidbody2D rb;
    private SpriteRenderer spriteRenderer;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if(waypoints.Length != 0)
        {
            MoveBetweenWaypointsMethod();
        }
        
    }
    private void MoveBetweenWaypointsMethod()
    {
        Vector3 direction = (waypoints[currentWaypointIndex].position - transform.position).normalized;

        transform.position = Vector3.MoveTowards(transform.position, waypoints[currentWaypointIndex].position, speed * Time.deltaTime);

        // Direction is measured before the move; when x is exactly 0, the flip stays as it was.
        if (direction.x > 0)
        {
            spriteRenderer.flipX = true;
        }
        else if (direction.x < 0)
        {
            spriteRenderer.flipX = false;
        }

        // Within 0.1 units the index advances and wraps: with 4 waypoints, index 3 becomes (3+1)%4
        // = 0.
        if (Vector3.Distance(transform.position, waypoints[currentWaypointIndex].position) < 0.1f)
        {
            currentWaypointIndex = (currentWaypointIndex + 1) % waypoints.Length;
        }
    }
}
