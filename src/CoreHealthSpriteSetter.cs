/*
 * Each physics step maps the core node's health to one of six sprites. In the 10 to 19 band it
 * also starts the sprite animation once. In the 0 to 9 band it shows the last sprite and switches
 * both the animator and itself off.
 */
using UnityEngine;

public class CoreHealthSpriteSetter : MonoBehaviour
{
    public Sprite[] HealthSprites;
    public SpriteRenderer CoreSpriteRender;
    public SpriteAnimator SA;
    public Node CoreNode;
    public int HealthINT;
    public bool AnimationStarted;
    void Start()
    {
        HealthINT = 5;
        SA.StopRepeat();
        SA.enabled = false;
    }

    void FixedUpdate()
    {
        // Integer division buckets health by tens: 55 gives 5, 12 gives 1 and 9 gives 0. Health of
        // 60 or more, such as the starting 100 giving 10, matches no case and leaves the sprite
        // unchanged.
        HealthINT = CoreNode.health / 10;
        switch(HealthINT)
        {
            case 0:
                CoreSpriteRender.sprite = HealthSprites[5];
                SA.StopRepeat();
                SA.enabled = false;
                CoreSpriteRender.sprite = HealthSprites[5];
                // With this component disabled, FixedUpdate stops running, so the final sprite
                // stays put.
                gameObject.GetComponent<CoreHealthSpriteSetter>().enabled = false;
                break;
            case 1:
                // AnimationStarted makes the animation start only once.
                if(!AnimationStarted)
                {
                    SA.enabled = enabled;
                    SA.StartAnimation();
                    AnimationStarted = true;
                }
                CoreSpriteRender.sprite = HealthSprites[4];
                break;
            case 2:
                CoreSpriteRender.sprite = HealthSprites[3];
                break;
            case 3:
                CoreSpriteRender.sprite = HealthSprites[2];
                break;
            case 4:
                CoreSpriteRender.sprite = HealthSprites[1];
                break;
            case 5:
                CoreSpriteRender.sprite = HealthSprites[0];
                break;
        }
    }
}
