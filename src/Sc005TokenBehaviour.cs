/*
 * Draggable puzzle token. OnDrag moves it to the pointer's world position along its free axes
 * only, then undoes the move if its box collider's bounds overlap any other token's, so tokens
 * block each other. Axis freedoms come from the inspector or from Sc005Puzzle.Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Rigidbody2D), typeof(BoxCollider2D))]
public class Sc005TokenBehaviour : MonoBehaviour
{
    public BoxCollider2D TokenCollider { get; private set; }

    #region Inspector Properties
    public bool Xfreedom = true;
    public bool Yfreedom;
    public bool Zfreedom;
    #endregion

    #region Private properties
    private Sc005TokenBehaviour[] allTokens;
    #endregion

    public void OnDrag(BaseEventData data)
    {
        var pointer = data as PointerEventData;
        if (pointer != null)
        {
            // Saved so that an overlapping move can be undone.
            Vector3 position = transform.position;
            var worldPoint = pointer.pressEventCamera.ScreenToWorldPoint(pointer.position);
            // A locked axis keeps its current value. Example: a horizontal token at (2, 1, 0)
            // dragged to world point (3.5, 4, -10) ends at (3.5, 1, 0).
            if (!Xfreedom)
            {
                worldPoint.x = transform.position.x;
            }
            if (!Yfreedom)
            {
                worldPoint.y = transform.position.y;
            }
            if (!Zfreedom)
            {
                worldPoint.z = transform.position.z;
            }
            transform.position = worldPoint;

            bool intersects = false;
            // The loop stops at the first overlap, and the token skips its own collider by
            // comparing references.
            for (int i = 0; !intersects && allTokens.Length > i; i++)
            {
                var other = allTokens[i].TokenCollider;
                if (other != TokenCollider)
                {
                    intersects = TokenCollider.bounds.Intersects(other.bounds);
                }
            }
            if (intersects)
            {
                transform.position = position;
            }
        }
    }

    private void Awake()
    {
        TokenCollider = GetComponent<BoxCollider2D>();
    }

    private void Start()
    {
        // Collected once in Start, after every Awake has set TokenCollider, so tokens created
        // later are never checked.
        allTokens = GameObject.FindObjectsOfType<Sc005TokenBehaviour>();
    }
}
