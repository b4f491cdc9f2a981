using UnityEngine;

/// <summary>
/// Swaps SpriteRenderer's sprite (its own object's when not set) through Sprites, one step every
/// SwapSeconds.
/// </summary>
public class ChatExpressionSwapperBehaviour : MonoBehaviour
{
    public SpriteRenderer SpriteRenderer;

    public Sprite[] Sprites;

    public float SwapSeconds = 0.2f;

    public bool IsSwapping
    {
        get { return 0 != swapsLeft; }
    }

    // Negative: for ever.
    private int swapsLeft;
    private int current;
    private float untilSwap;

    /// <summary>
    /// Swaps that many times, or for ever with -1. The first swap comes SwapSeconds from now.
    /// </summary>
    public void StartSwapping(int times)
    {
        swapsLeft = times;
        untilSwap = SwapSeconds;
    }

    void Update()
    {
        if (!IsSwapping  ||  null == Sprites  ||  0 == Sprites.Length)
            return;

        untilSwap -= Time.deltaTime;
        // At most one swap a frame, so a zero SwapSeconds swaps every frame.
        if (0.0f >= untilSwap)
        {
            current = (current + 1) % Sprites.Length;
            var target = null != SpriteRenderer ? SpriteRenderer : GetComponent<SpriteRenderer>();
            if (null != target)
                target.sprite = Sprites[current];

            if (0 < swapsLeft)
                --swapsLeft;
            untilSwap += SwapSeconds;
        }
    }
}
