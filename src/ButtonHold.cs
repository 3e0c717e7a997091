using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A skill button that answers to a hold: a press released after holdTime of realtime calls OnHold
/// on the tutorial that registered it.
/// </summary>
public class ButtonHold : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] float holdTime = 0.5f;

    TutorialIntro tutorialIntro;
    int id;
    float timeDown;

    public void OnTutorial(TutorialIntro tutorial, int id)
    {
        tutorialIntro = tutorial;
        this.id = id;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timeDown = Time.realtimeSinceStartup;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (Time.realtimeSinceStartup - timeDown >= holdTime)
        {
            tutorialIntro.OnHold(id);
        }
    }
}
