/*
 * Rocks the object about its z axis between 15 and -15 degrees, or between 3 and -3 degrees when
 * the speech bubble flag is set.
 */
using UnityEngine;

public class LeftRightRotation : MonoBehaviour
{
    public bool DontEnablethisUnlessYourTheSpeechBubble;

    Vector3 pos1 = new Vector3(0.0f, 0.0f, 15.0f);
    Vector3 pos2 = new Vector3(0.0f, 0.0f, -15.0f);

    Vector3 pos3 = new Vector3(0.0f, 0.0f, 3.0f);
    Vector3 pos4 = new Vector3(0.0f, 0.0f, -3.0f);


    public float RotSpeed = 0.6f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (DontEnablethisUnlessYourTheSpeechBubble)
        {
            // PingPong runs from 0 to 1 and back, so at RotSpeed 0.6 one full swing out and back
            // takes about 3.3 seconds.
            transform.eulerAngles = Vector3.Lerp(pos3, pos4, Mathf.PingPong(Time.time * RotSpeed, 1.0f));
        }
        else
        {
            transform.eulerAngles = Vector3.Lerp(pos1, pos2, Mathf.PingPong(Time.time * RotSpeed, 1.0f));
        }

    }
}
