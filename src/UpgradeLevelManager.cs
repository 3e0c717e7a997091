using UnityEngine;

/// <summary>
/// The upgrade screen.
/// </summary>
public class UpgradeLevelManager : MonoBehaviour
{
    [SerializeField] GameObject gridLevel_2;

    public void GridLevel_2()
    {
        gridLevel_2.SetActive(true);
    }
}
