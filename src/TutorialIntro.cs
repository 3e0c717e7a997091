/*
 * Drives the intro tutorial that pauses play and asks the player to press one skill button at a
 * time. An ActiveSkill_ method shows the buttons and tutorial panel, raises its button above the
 * panel, and plays a tap effect on it. The matching OnClickButton_ handler restores the button's
 * sibling order, unpauses, resets hit slow-motion, hides the panel and effect, reports to
 * introMain, and hides the buttons. Buttons 0, 2, 4 and 5 respond to clicks, while 1 and 3 are
 * ButtonHold controls that report through OnHold.
 */
using UnityEngine;
using UnityEngine.UI;
using NorroTec;

public class TutorialIntro : MonoBehaviour
{
    public GameObject Buttons;

    public GameObject HUD;

    public RectTransform[] btns;

    public RectTransform panelTutorial;

    public RectTransform posCircle;

    public GameObject buttonEffectTap;
    /// <summary>
    /// True while a step's tap effect is showing. Update uses it to keep the effect moving during
    /// the pause.
    /// </summary>
    bool playEffect;
    ParticleSystem parS;

    public IntroMain introMain;

    /// <summary>
    /// One shared saved index. Each ActiveSkill_ call must be followed by the matching
    /// OnClickButton_ before another step overwrites it.
    /// </summary>
    int lateSibling;

    bool buttonD;

    public bool[] isClicked;

    public void _Start()
    {
        // Indexes 1 and 3 get no click listener because SetHoldCallback registers them as hold
        // buttons.
        btns[0].GetComponent<Button>().onClick.AddListener(() => OnClickButton_A());
        btns[2].GetComponent<Button>().onClick.AddListener(() => OnClickButton_C());
        btns[4].GetComponent<Button>().onClick.AddListener(() => OnClickButton_E());
        btns[5].GetComponent<Button>().onClick.AddListener(() => OnClickButton_F());

        isClicked = new bool[5];

        for (int i = 0; i < 5; i++)
        {
            isClicked[i] = false;
        }

        parS = buttonEffectTap.GetComponent<ParticleSystem>();
        // Stopped so no tap effect plays until an ActiveSkill_ step starts it.
        parS.Stop();

        StartCoroutine(SetHoldCallback());
    }

    System.Collections.IEnumerator SetHoldCallback()
    {
        // The hold buttons register only after a quarter second of real time, so they also
        // register while the game is paused.
        yield return new WaitForSecondsRealtime(0.25f);

        btns[3].GetComponent<ButtonHold>().OnTutorial(this, 3);

        btns[1].GetComponent<ButtonHold>().OnTutorial(this, 1);
    }

    /// <summary>
    /// Maps hold id 3 to the D handler and id 1 to the B handler; any other id does nothing.
    /// </summary>
    public void OnHold(int id)
    {
        if (id == 3)
        {
            OnClickButton_D();
        }

        if (id == 1)
        {
            OnClickButton_B();
        }
    }

    #region ShowHide
    public void HideButtons()
    {
        Buttons.SetActive(false);

        HUD.SetActive(false);
    }

    public void ShowHUD()
    {
        HUD.SetActive(true);
    }

    public void ShowButtons()
    {
        Buttons.SetActive(true);

        HUD.SetActive(false);
    }

    public void ShowButtons_Kame()
    {
        Buttons.SetActive(true);

        HUD.SetActive(true);
    }
    #endregion

    public void ActiveSkill_A()
    {

    }

    public void ActiveSkill_B()
    {
        Buttons.SetActive(true);

        buttonD = true;

        // Saved before the button is raised so OnClickButton_B can put it back in its original
        // place.
        lateSibling = btns[1].GetSiblingIndex();

        panelTutorial.gameObject.SetActive(true);

        // The last sibling draws above the panel overlay, so only this button stays visible and
        // clickable over it.
        btns[1].SetAsLastSibling();

        buttonEffectTap.SetActive(true);

        buttonEffectTap.transform.position = btns[1].position;

        parS.Play();

        playEffect = true;

    }

    public void ActiveSkill_C()
    {
        Buttons.SetActive(true);

        lateSibling = btns[2].GetSiblingIndex();

        panelTutorial.gameObject.SetActive(true);

        btns[2].SetAsLastSibling();

        buttonEffectTap.SetActive(true);

        buttonEffectTap.transform.position = btns[2].position;

        parS.Play();

        playEffect = true;
    }

    public void ActiveSkill_D()
    {
        Buttons.SetActive(true);

        buttonD = true;

        lateSibling = btns[3].GetSiblingIndex();

        panelTutorial.gameObject.SetActive(true);

        btns[3].SetAsLastSibling();

        buttonEffectTap.SetActive(true);

        buttonEffectTap.transform.position = btns[3].position;

        parS.Play();

        playEffect = true;
    }

    public void ActiveSkill_E()
    {
        Buttons.SetActive(true);

        // Makes the button interactable before it is raised so the player can press it.
        btns[4].GetComponent<Button>().interactable = true;

        lateSibling = btns[4].GetSiblingIndex();

        panelTutorial.gameObject.SetActive(true);

        btns[4].SetAsLastSibling();

        btns[4].GetComponent<Button>().interactable = true;

        buttonEffectTap.SetActive(true);

        buttonEffectTap.transform.position = btns[4].position;

        parS.Play();

        playEffect = true;
    }

    public void ActiveSkill_F()
    {
        Buttons.SetActive(true);

        lateSibling = btns[5].GetSiblingIndex();

        panelTutorial.gameObject.SetActive(true);

        btns[5].SetAsLastSibling();

        buttonEffectTap.SetActive(true);

        buttonEffectTap.transform.position = btns[5].position;

        parS.Play();

        playEffect = true;
    }

    public void OnClickButton_A()
    {

    }

    public void OnClickButton_B()
    {
        btns[1].SetSiblingIndex(lateSibling);
        // Resumes the game and sets the hit slow-motion scale back to 1 before passing control to
        // introMain. The other handlers follow the same order and differ only in the button and
        // the introMain callback.
        Logic.UNPAUSE();
        SlowMotionManager.Instance.slowOnHit = false;
        SlowMotionManager.Instance.timeSacleOnHit = 1;

        panelTutorial.gameObject.SetActive(false);

        buttonEffectTap.SetActive(false);

        playEffect = false;

        introMain.OnEnd_Dragon();

        Buttons.SetActive(false);

    }

    public void OnClickButton_C()
    {
        btns[2].SetSiblingIndex(lateSibling);
        Logic.UNPAUSE();
        SlowMotionManager.Instance.slowOnHit = false;
        SlowMotionManager.Instance.timeSacleOnHit = 1;

        panelTutorial.gameObject.SetActive(false);

        buttonEffectTap.SetActive(false);

        playEffect = false;

        introMain.OnEndSkill_Normal();

        Buttons.SetActive(false);

    }

    public void OnClickButton_D()
    {
        btns[3].SetSiblingIndex(lateSibling);
        Logic.UNPAUSE();
        SlowMotionManager.Instance.slowOnHit = false;
        SlowMotionManager.Instance.timeSacleOnHit = 1;

        panelTutorial.gameObject.SetActive(false);

        buttonEffectTap.SetActive(false);

        playEffect = false;

        introMain.OnEndSkill_Kame();

        Buttons.SetActive(false);

    }

    public void OnClickButton_E()
    {
        btns[4].SetSiblingIndex(lateSibling);
        Logic.UNPAUSE();
        SlowMotionManager.Instance.slowOnHit = false;
        SlowMotionManager.Instance.timeSacleOnHit = 1;

        panelTutorial.gameObject.SetActive(false);

        buttonEffectTap.SetActive(false);

        playEffect = false;

        introMain.OnEndSkill_E();

        Buttons.SetActive(false);

    }

    public void OnClickButton_F()
    {
        btns[5].SetSiblingIndex(lateSibling);

        Logic.UNPAUSE();
        SlowMotionManager.Instance.slowOnHit = false;
        SlowMotionManager.Instance.timeSacleOnHit = 1;

        panelTutorial.gameObject.SetActive(false);

        buttonEffectTap.SetActive(false);

        playEffect = false;

        introMain.OnEnd_USE_MP();

        Buttons.SetActive(false);
    }

    void Update()
    {
        // While time is almost stopped (scale below 0.01), the effect is advanced by real elapsed
        // time with its children, without restarting, so it keeps animating during the pause.
        if (playEffect == true && Time.timeScale < 0.01f)
        {
            parS.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }

    /// <summary>
    /// Clears the flag that ActiveSkill_B and ActiveSkill_D set.
    /// </summary>
    public void EndEffectPowerUp()
    {
        buttonD = false;
            

    }

}
