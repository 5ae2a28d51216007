using UnityEngine;
using UnityEngine.UI;

public class AbilityPriceSetter : MonoBehaviour
{
    public Text TextComponent;
    public Data DataInfo;
    public int DataIntValueToPull;

    // Start is called before the first frame update
    void Start()
    {
        // Reads the price once at start, so later changes to the shop item's price won't show
        // here; the index must be within shopItems.
        TextComponent.text = DataInfo.shopItems[DataIntValueToPull].price.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
