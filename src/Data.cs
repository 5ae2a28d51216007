/*
 * Inspector-built asset that lists shop items and enemies. AbilityPriceSetter reads a price by its
 * array index, so reordering shopItems changes which price a label shows.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Data")]
public class Data : ScriptableObject
{
    public ShopItems[] shopItems;
    public Enemies[] enemies;
}
[System.Serializable]
public class Enemies
{
    public string name;
    public GameObject prefab;
    [TextArea(3, 10)]
    public string desc;
}
[System.Serializable]
public class ShopItems
{
    public string name;
    public GameObject prefab;
    public Sprite[] art;
    public bool selectNode;
    public bool selectWire;
    public int price;
    [TextArea(3, 10)]
    public string desc;
}
