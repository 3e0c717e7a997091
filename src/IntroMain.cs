using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The intro fight's start. Each skill step comes a second of realtime after the last one ended:
/// the fight slows to a stop and the tutorial shows skill B, C, D, E, then F. A second after F
/// ends, the fight is handed to the player.
/// </summary>
public class IntroMain : MonoBehaviour
{
    public TutorialIntro tutorialIntro;

    void Start()
    {
        tutorialIntro._Start();
        tutorialIntro.HideButtons();
        StartCoroutine(SkillStep(tutorialIntro.ActiveSkill_B));
    }

    IEnumerator SkillStep(Action activeSkill)
    {
        yield return new WaitForSecondsRealtime(1f);

        SlowMotionManager.Instance.slowOnHit = true;
        SlowMotionManager.Instance.timeSacleOnHit = 0;
        activeSkill();
    }

    public void OnEnd_Dragon()
    {
        StartCoroutine(SkillStep(tutorialIntro.ActiveSkill_C));
    }

    public void OnEndSkill_Normal()
    {
        StartCoroutine(SkillStep(tutorialIntro.ActiveSkill_D));
    }

    public void OnEndSkill_Kame()
    {
        StartCoroutine(SkillStep(tutorialIntro.ActiveSkill_E));
    }

    public void OnEndSkill_E()
    {
        StartCoroutine(SkillStep(tutorialIntro.ActiveSkill_F));
    }

    /// <summary>
    /// Waits, because OnClickButton_F hides the skill buttons after this call.
    /// </summary>
    public void OnEnd_USE_MP()
    {
        StartCoroutine(EndIntro());
    }

    IEnumerator EndIntro()
    {
        yield return new WaitForSecondsRealtime(1f);

        tutorialIntro.ShowButtons_Kame();
    }
}
