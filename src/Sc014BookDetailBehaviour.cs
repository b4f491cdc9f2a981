/*
 * Shows or hides the shared image popup with this book's sprite; Awake starts it hidden.
 */
using UnityEngine;

public class Sc014BookDetailBehaviour : MonoBehaviour
{
    public Sprite Image;
    private Transform root;

    public void Show()
    {
        PopupImageBehaviour.Instance.Show(this.Image);
    }

    public void Hide()
    {
        PopupImageBehaviour.Instance.Hide();
    }

    void Awake()
    {
        this.Hide();
    }
}
