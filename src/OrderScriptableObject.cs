/*
 * Asset describing one order type; BubbledObject matches orders by comparing these assets
 * directly.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "OrderScriptableObject", menuName = "Scriptable Objects/OrderScriptableObject")]
public class OrderScriptableObject : ScriptableObject
{
    public string orderName;
    public Sprite orderSprite;
    public float orderWeight;
}
