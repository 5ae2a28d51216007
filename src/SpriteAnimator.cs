/*
 * Steps a SpriteRenderer through SpriteSheet every FrameSpeed seconds, looping at the end or, with
 * PlayOnce, destroying the object after the last frame.
 */
using UnityEngine;

public class SpriteAnimator : MonoBehaviour
{
    public Sprite[] SpriteSheet;
    public bool PlayOnce;
    private SpriteRenderer SR;


    private int TotalFrames, CurrentFrame;
    private float Delay;
    public float FrameSpeed;

    // Start is called before the first frame update
    void Start()
    {
        SR = GetComponent<SpriteRenderer>();
        CurrentFrame = 0;

        // TotalFrames holds the last index, not the count.
        TotalFrames = SpriteSheet.Length - 1;

        InvokeRepeating("Repeator", 0f, FrameSpeed);
    }

    void OnDisable()
    {
        // Disabling the component resets it to the first frame.
        CurrentFrame = 0;
        SR.sprite = SpriteSheet[CurrentFrame];
    }

    public void StopRepeat()
    {
        // Cancels every pending invoke on this component. StartAnimation adds another repeat, so
        // calling this first keeps two from running at once.
        CancelInvoke();
    }

    public void StartAnimation()
    {
        InvokeRepeating("Repeator", 0f, FrameSpeed);
    }

    void Repeator()
    {
        if (CurrentFrame == TotalFrames && !PlayOnce)
        {
            CurrentFrame = 0;
            SR.sprite = SpriteSheet[CurrentFrame];
        }
        else if (CurrentFrame != TotalFrames)
        {
            CurrentFrame += 1;
            SR.sprite = SpriteSheet[CurrentFrame];
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
