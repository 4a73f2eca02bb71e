/*
 * Order UI element that, at Start, spawns its own slot under the object tagged Slots and names the
 * slot after itself. It also shows orderSprite, which its creator must assign before Start. Each
 * frame it eases toward that slot's position with SmoothDamp.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderScript : MonoBehaviour
{
    [Header("UI")]
    [ReadOnlyInspector] public Sprite orderSprite;
    public Image orderImage;

    [Header("Slot Information")]
    [ReadOnlyInspector]
    public RectTransform slotRect;
    public GameObject slotPrefab;
    private Transform slotParent;
    private GameObject slot;

    private Vector3 vel = Vector3.zero;
    private float smoothTime = 0.5f;

    private RectTransform rect;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
    }
    void Start()
    {
        slotParent = GameObject.FindGameObjectWithTag("Slots").transform;
        // Instantiating with a parent appends the slot as slotParent's last child, which
        // OrderManager indexes for the indicator and for removal.
        slot = Instantiate(slotPrefab, slotParent);
        slot.name = this.name + " Slot";
        slotRect = slot.GetComponent<RectTransform>();
        orderImage.sprite = orderSprite;
    }

    // Moves the order to the corresponding slot
    void Update()
    {
        if (slotPrefab != null)
        {
            rect.localPosition = Vector3.SmoothDamp(rect.localPosition, slotRect.localPosition, ref vel, smoothTime);
        }
    }
}
