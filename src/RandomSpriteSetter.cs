using UnityEngine;

public class RandomSpriteSetter : MonoBehaviour
{
    public Sprite[] SpritePool;
    public SpriteRenderer SR;
    // Start is called before the first frame update
    void Start()
    {
        // The upper bound is exclusive, so this yields 1 to Length and the minus one maps it to a
        // valid index; an empty pool throws.
        int randomvalue = Random.Range(1, SpritePool.Length + 1);
        SR.sprite = SpritePool[randomvalue - 1];
    }

    // Update is called once per frame
    void Update()
    {

    }
}
