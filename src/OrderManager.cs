/*
 * Keeps a queue of orders shown as UI children of orderParent, with orderList holding their types
 * and targetOrder set to the newest one. At Start it fills the queue up to maxSlots, one order
 * every 0.15 s. It also schedules further orders at random intervals between minTimePerOrder and
 * maxTimePerOrder. Each order prefab creates its own slot under slotParent, and Update points the
 * indicator at the last slot. RemoveOrderSlot drops the newest order, its slot and its list entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OrderManager : MonoBehaviour
{
    [Header("Order Objects")]
    public List<OrderScriptableObject> orderTypes = new List<OrderScriptableObject>();
    [ReadOnlyInspector]
    public List<OrderScriptableObject> orderList = new List<OrderScriptableObject>();
    [ReadOnlyInspector]
    public OrderScriptableObject targetOrder;

    [Header("UI Properties")]
    public int maxSlots = 7;

    [Header("Order Properties")]
    public float minTimePerOrder;
    public float maxTimePerOrder;

    [Header("UI Objects")]
    public GameObject orderPrefab;
    public Transform orderParent;
    public Transform slotParent;
    public OrderIndicator orderIndicator;
    public RectTransform orderIndicatorStart;

    void Start()
    {
        StartCoroutine(LoadNewDeck());

        // Invoke finds the method by name, so renaming AddOrderOverTime would stop the timer
        // without an error.
        Invoke("AddOrderOverTime", Random.Range(minTimePerOrder, maxTimePerOrder));
    }

    // Order Slot Indicator
    void Update()
    {
        if (slotParent.childCount > 0)
        {
            // Slots are appended as orders are created, so the last child is the newest slot.
            orderIndicator.slotRect = slotParent.GetChild(slotParent.childCount - 1).GetComponent<RectTransform>();
        }
        else
        {
            orderIndicator.slotRect = orderIndicatorStart;
        }
    }

    // Adds a new order in the array and adds an order slot
    public void AddNewOrder()
    {
        // When the queue is full the call does nothing, so the timed adder simply skips that turn.
        if (orderParent.childCount < maxSlots)
        {
            OrderScriptableObject newOrder = orderTypes[Random.Range(0, orderTypes.Count)];
            orderList.Add(newOrder);
            CreateNewOrderSlot(newOrder.orderSprite, newOrder.orderName);
            targetOrder = newOrder;
        }
    }

    // Adds new slot based on specified sprite and name
    public void CreateNewOrderSlot(Sprite sprite, string name)
    {
        GameObject newOrder = Instantiate(orderPrefab, orderParent);
        newOrder.GetComponent<OrderScript>().orderSprite = sprite;
        newOrder.name = name + " Order";
    }
    // Removes the last order slot from the parent
    public void RemoveOrderSlot()
    {
        if (orderParent.childCount > 0)
        {
            Destroy(orderParent.GetChild(orderParent.childCount - 1).gameObject);
            // Destroy is deferred to the end of the frame, so childCount is unchanged here and
            // both lines index the same last position.
            Destroy(slotParent.GetChild(orderParent.childCount - 1).gameObject);
            orderList.RemoveAt(orderList.Count - 1);

            if (orderList.Count - 1 >= 0)
            {
                targetOrder = orderList[orderList.Count - 1];
            }
            else
            {
                targetOrder = null;
            }
        }
    }

    // Makes full order set
    IEnumerator LoadNewDeck()
    {
        while (orderParent.childCount < maxSlots)
        {
            AddNewOrder();
            yield return new WaitForSeconds(0.15f);
        }

        Debug.Log("New set of orders loaded!");
    }

    // Keeps adding new orders over time
    void AddOrderOverTime()
    {
        AddNewOrder();
        Invoke("AddOrderOverTime", Random.Range(minTimePerOrder, maxTimePerOrder));
    }
}
