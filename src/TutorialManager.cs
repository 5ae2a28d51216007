/*
 * Shows the tutorial instructions one at a time in a Text component. When the tutorial ends or is
 * skipped, it starts the enemy spawning and removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    [TextArea]
    public string[] Instructions;
    public EnemySpawningLogic ESL;
    public Text TextComponent;
    public int CurrentStepValue;
    // Start is called before the first frame update
    void Start()
    {
        TextComponent.text = Instructions[CurrentStepValue];
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void NextInstruction()
    {
        // Step 17 is treated as the last step, so Instructions needs at least 18 entries. The next
        // call from step 17 starts the game instead of advancing.
        if (CurrentStepValue == 17)
        {
            SkipTut();
        }
        else
        {
            CurrentStepValue = CurrentStepValue + 1;
            TextComponent.text = Instructions[CurrentStepValue];
        }

    }

    public void SkipTut()
    {
        // Starts the game first, then destroys the tutorial object together with this component.
        ESL.StartGame();
        Destroy(gameObject);
    }
}
