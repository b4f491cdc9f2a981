/*
 * Holds a single Destination transform; nothing in this class reads or moves it.
 */
using UnityEngine;

public class MoverTargetBehaviour : MonoBehaviour
{
    public Transform        Destination;
}
