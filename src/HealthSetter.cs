/*
 * Fills a health bar from the core node's health every frame, and shows a health panel once the
 * pointer has rested on the object for one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthSetter : MonoBehaviour
{
    public GameObject HealthComponent;
    public Image HealthBar;
    public Node CoreNodeComponent;
    public float HealthPercentage;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Dividing by 100 maps health from 0–100 onto the bar's 0–1 fill range; for example, a
        // health of 75 gives 0.75.
        HealthPercentage = CoreNodeComponent.health / 100f;
        HealthBar.fillAmount = HealthPercentage;
    }

    public void OnMouseEnter()
    {
        Invoke("ShowHealth", 1);
    }

    void ShowHealth()
    {
        HealthComponent.SetActive(true);
    }

    public void OnMouseExit()
    {
        HealthComponent.SetActive(false);
        // Cancels a pending ShowHealth so that a brief hover never opens the panel after the
        // pointer has left.
        CancelInvoke();
    }
}
