using UnityEngine;

/// <summary>
/// A pop-up that its Animator shows through the "show" or "showII" state.
/// </summary>
public class AnimatorPopUpScript : MonoBehaviour
{
    [SerializeField] Animator anim;

    public void show()
    {
        gameObject.SetActive(true);
        anim.Play("show");
    }

    /// <summary>
    /// The caller activates the pop-up first.
    /// </summary>
    public void showII()
    {
        anim.Play("showII");
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }
}
