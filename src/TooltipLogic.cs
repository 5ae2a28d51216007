/*
 * Moves an ability tooltip onto a hovered object and fills in its text from the shop item data.
 * The tooltip appears after a 0.3 second delay, and hiding it cancels any show that is still
 * pending.
 */
using UnityEngine;
using UnityEngine.UI;

public class TooltipLogic : MonoBehaviour
{
    public GameObject AbilityTooltip;
    public Text AbilityTooltipText;

    public Data data;
    // Start is called before the first frame update
    void Start()
    {
        AbilityTooltip.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartTooltipCountdown(GameObject OBJ)
    {
        // This copies a local position, so the tooltip lines up only when it shares a parent space
        // with OBJ.
        AbilityTooltip.transform.localPosition = OBJ.transform.localPosition;
        Invoke("ShowTooltip", 0.3f);
    }

    public void SetTooltipInfo(int ToolTipDataValue)
    {
        // The value indexes data.shopItems directly, so it must lie within that array's range.
        AbilityTooltipText.text = data.shopItems[ToolTipDataValue].desc;
    }
    void ShowTooltip()
    {
        AbilityTooltip.SetActive(true);
    }

    public void HideTooltip()
    {
        CancelInvoke();
        AbilityTooltip.SetActive(false);
    }

}
