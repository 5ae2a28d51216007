/*
 * Replaces the cursor with MouseTex, with the hotspot at the texture's centre, and keeps an image
 * following the mouse in screen pixels plus Offset. SetSprite shows that image with a new sprite
 * and DisableSprite hides it.
 */
using UnityEngine;

public class MouseIconSetter : MonoBehaviour
{
    public static MouseIconSetter instance = null;

    Vector3 MousePOS;

    public Vector3 Offset;
    public GameObject ImageComponent;
    public Texture2D MouseTex;

    public CursorMode cursorMode = CursorMode.ForceSoftware;

    void Awake()
    {
        // The static instance is whichever object ran Awake last.
        instance = this;
    }

    void Start()
    {
        Cursor.SetCursor(MouseTex, new Vector2(MouseTex.width / 2, MouseTex.height / 2), cursorMode);
    }

    void LateUpdate()
    {
        MousePOS = Input.mousePosition;
        MousePOS.z = 0f;

        ImageComponent.transform.position = MousePOS + Offset;
    }

    public void SetSprite(Sprite SpriteToChange)
    {
        ImageComponent.SetActive(true);
        ImageComponent.GetComponent<UnityEngine.UI.Image>().sprite = SpriteToChange;
    }


    public void DisableSprite()
    {
        ImageComponent.SetActive(false);
        Debug.Log("Called");
    }
}
