/*
 * Shows or hides the Image sprite through the shared PopupImageBehaviour singleton, hiding it once
 * on Awake.
 */
using UnityEngine;

public class Sc001BookDetailBehaviour : MonoBehaviour
{
    public Sprite Image;

    private Transform root;
   
    public void Show()
    {
        PopupImageBehaviour.Instance.Show(Image);
    }

    public void Hide()
    {
        PopupImageBehaviour.Instance.Hide();
    }

    private void Awake()
    {
        Hide();
    }
}
