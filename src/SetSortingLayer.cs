using UnityEngine;

/// <summary>
/// Also runs in the editor, so sorting changes show without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class SetSortingLayer : MonoBehaviour
{
    public Renderer MyRenderer;
    public string MySortingLayer;
    public int MySortingOrderInLayer; //< Makes this easier to edit


    // Use this for initialization
    void Start()
    {
        if (MyRenderer == null)
            MyRenderer = GetComponent<Renderer>(); //< Cache the renderer
    }

    // Update is called once per frame
    void Update()
    {
        // This is done every frame during the Update, but this is only for quick visual update in editor.
        if (MyRenderer == null)
            MyRenderer = GetComponent<Renderer>(); //< Cache the renderer
        // Set every frame, so any other script changing these values is overwritten on the next
        // frame.
        MyRenderer.sortingLayerName = MySortingLayer;
        MyRenderer.sortingOrder = MySortingOrderInLayer;
    }
}
