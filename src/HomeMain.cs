using UnityEngine;

/// <summary>
/// The home screen's start: the story guides the player through the hero upgrade, otherwise the
/// tutorial is removed.
/// </summary>
public class HomeMain : MonoBehaviour
{
    [SerializeField] TutorialButton tutorialButton;

    void Start()
    {
        if (Logic.isStory)
        {
            tutorialButton._Awake();
            tutorialButton.Tutorial_ChangeHero();
        }
        else
        {
            tutorialButton.DestroyALLObject();
        }
    }
}
