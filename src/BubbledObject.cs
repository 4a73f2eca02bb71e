/*
 * Shows the bubbled food's sprite and rises one unit per second until its y reaches 2. It then
 * scores once against the OrderManager's target: a match removes the newest order slot and adds 10
 * points, and a mismatch costs a life and loads scene 1 when lives reach exactly 0. Either way the
 * object is then destroyed. objectType must be assigned before Start runs, since Start reads its
 * sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

// Object that is created after FoodObject is Bubbled
public class BubbledObject : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    public int _lives = 3;

    public int _Score;

    [ReadOnlyInspector] public OrderScriptableObject objectType;
    public Image hp1;
    public GameObject LivesText;
    public GameObject ScoreText;
    public ScoreScript ScoreScript;

    private bool hasSurfaced;
    private OrderManager orderManager;
    private Vector3 dir = new Vector3(0, 1, 0);

    void Start()
    {
        spriteRenderer.sprite = objectType.orderSprite;
        orderManager = GameObject.FindGameObjectWithTag("OrderManager").GetComponent<OrderManager>();
        ScoreText = GameObject.FindWithTag("ScoreScript");
        ScoreScript = ScoreText.GetComponent<ScoreScript>();

        LivesText = GameObject.FindWithTag("ScoreScript");
        ScoreScript = LivesText.GetComponent<ScoreScript>();

    }

    void Update()
    {
        if (transform.position.y < 2f)
        {
            transform.localPosition += dir * Time.deltaTime;
        }
        else
        {
            // hasSurfaced stops the check from running again in the frames before Destroy takes
            // effect.
            if (!hasSurfaced)
            {
                hasSurfaced = true;
                CheckOrderValidity();
            }
        }
    }

    public void CheckOrderValidity()
    {
        if (objectType == orderManager.targetOrder)
        {
            Debug.Log("Correct!");
            orderManager.RemoveOrderSlot();
            ScoreScript._Score += 10;
        }
        else
        {
            Debug.Log("Incorrect.");
            ScoreScript._Lives -= 1;
            if(ScoreScript._Lives == 0)
            {
                SceneManager.LoadScene(1);
            }
        }

        Destroy(this.gameObject);
    }

   


}
