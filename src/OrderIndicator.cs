/*
 * Eases this UI element toward slotRect's local position with SmoothDamp over about half a second,
 * and stays put while slotRect is null.
 */
using UnityEngine;

public class OrderIndicator : MonoBehaviour
{
    [Header("Slot Information")]
    [ReadOnlyInspector]
    public RectTransform slotRect;

    private Vector3 vel = Vector3.zero;
    private float smoothTime = 0.5f;

    private RectTransform rect;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
    }

    private void Update()
    {
        if (slotRect != null)
        {
            rect.localPosition = Vector3.SmoothDamp(rect.localPosition, slotRect.localPosition, ref vel, smoothTime);
        }
    }
}
