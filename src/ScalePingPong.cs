using UnityEngine;

public class ScalePingPong : MonoBehaviour
{
    public float SmallestScaleValue;
    private Vector3 Scale1 = new Vector3(0.8f, 0.8f, 0.8f);
    private Vector3 Scale2 = new Vector3(1, 1, 1);
    public float ScaleSpeed = 0.6f;
    // Use this for initialization
    void Start()
    {
        // Keeps Z at 1 so that only X and Y shrink; this replaces the 0.8 default.
        Scale1 = new Vector3(SmallestScaleValue, SmallestScaleValue, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // PingPong rises from 0 to 1 and falls back again. At a ScaleSpeed of 0.6, one full
        // small-to-large-to-small cycle takes about 3.3 seconds.
        transform.localScale = Vector3.Lerp(Scale1, Scale2, Mathf.PingPong(Time.time * ScaleSpeed, 1.0f));
    }
}
