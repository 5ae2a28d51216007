using UnityEngine;

public class CameraScroller : MonoBehaviour
{

    private Camera MainCamera;

    // Start is called before the first frame update
    void Start()
    {
        MainCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {

        // One zoom step per scroll notch or key press. The exact stops at 5 and 10 need the size
        // to start as a whole number in that range.
        if (Input.GetAxis("Mouse ScrollWheel") > 0f || Input.GetKeyDown(KeyCode.W)) // forward
        {
            if (MainCamera.orthographicSize != 5)
            {
                MainCamera.orthographicSize -= 1;
            }

        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0f || Input.GetKeyDown(KeyCode.S)) // backwards
        {
            if (MainCamera.orthographicSize != 10)
            {
                MainCamera.orthographicSize += 1;
            }
        }
    }
}
