using UnityEngine;

/// <summary>
/// The sound player of the scene.
/// </summary>
public class SOUND : MonoBehaviour
{
    public static SOUND Instance;

    [SerializeField] AudioSource click;

    void Awake()
    {
        Instance = this;
    }

    public void OnClick_Canh()
    {
        click.Play();
    }
}
