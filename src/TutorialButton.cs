/*
 * Runs a linear, click-driven tutorial in six steps: ChangeHero, SelectHero, ToUpgrade,
 * UpgradeLevel, BackHome and Fight. Each step shows a hint, moves one button to the last sibling
 * so it draws above the tutorial panel overlay, and plays a tap effect on that button. The
 * button's click handler puts the sibling order back, hides the hint and effect, and after a short
 * real-time wait calls the next step. _Awake must run first to wire the buttons, and
 * Tutorial_ChangeHero starts the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialButton : MonoBehaviour
{
    public ParticleSystem parS_Effect_Btn;

    #region Panel
    public GameObject[] panelTutorial;
    #endregion

    #region Button
    public RectTransform[] btns;

    /// <summary>
    /// Sibling index of the button the current step has raised. Each step overwrites it, so a click
    /// handler must restore its button before the next step saves a new index.
    /// </summary>
    int lateSib;
    #endregion

    #region Button Choose
    public RectTransform rectChangeSlotHero;
    #endregion

    #region Text
    public GameObject goInfo;

    public GameObject goChangeHero;

    public Text textInfo;


    public UpgradeLevelManager upgradeLevelManager;
    #endregion

    /// <summary>
    /// Ends the tutorial by destroying every panel in panelTutorial and then this object.
    /// </summary>
    public void DestroyALLObject()
    {
        for (int i = 0; i < panelTutorial.Length; i++)
        {
            Destroy(panelTutorial[i]);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Only this method adds the click listeners that move the sequence forward. btns needs at
    /// least six entries, and indexes 0 to 5 map to the six steps in order.
    /// </summary>
    public void _Awake()
    {
        goInfo.SetActive(false);
        
        btns[0].GetComponent<Button>().onClick.AddListener(() => OnClick_ChangeHero());
        btns[1].GetComponent<Button>().onClick.AddListener(() => OnClick_SelectHero());
        btns[2].GetComponent<Button>().onClick.AddListener(() => OnClick_ToUpgrade());
        btns[3].GetComponent<Button>().onClick.AddListener(() => OnClick_UpgradeLevelHero());
        btns[4].GetComponent<Button>().onClick.AddListener(() => OnClick_BackHome());
        btns[5].GetComponent<Button>().onClick.AddListener(() => OnClick_Tutorial_Fight());
    }

    #region ChangeHero
    public void Tutorial_ChangeHero()
    {
        goInfo.SetActive(true);
        textInfo.text = "Tap button to Upgrade Hero";

        // Save the index first so OnClick_ChangeHero can put the button back after raising it
        // above the overlay.
        lateSib = btns[0].GetSiblingIndex();
        btns[0].SetAsLastSibling();

        panelTutorial[0].SetActive(true);

        // Clear then Play restarts the effect from empty at the button's position, so no particles
        // are left over from an earlier step.
        parS_Effect_Btn.transform.position = btns[0].position;
        parS_Effect_Btn.gameObject.SetActive(true);
        parS_Effect_Btn.Clear();
        parS_Effect_Btn.Play();
    }
    
    void OnClick_ChangeHero()
    {   
        btns[0].SetSiblingIndex(lateSib);

        goInfo.SetActive(false);

        parS_Effect_Btn.gameObject.SetActive(false);

        panelTutorial[0].SetActive(false);

        // A real-time wait, so the chain continues even when Time.timeScale is zero.
        StartCoroutine(delayOnClick_ChangeHero());
    }

    IEnumerator delayOnClick_ChangeHero()
    {
        yield return new WaitForSecondsRealtime(0.25f);

        Tutorial_SelectHero();
    }
    #endregion

    #region SelectHero

    public void Tutorial_SelectHero()
    {
        upgradeLevelManager.GridLevel_2();

        // Kept in its own field because this rect stays raised through the ToUpgrade step. It is
        // restored in OnClick_ToUpgrade, after lateSib has been reused for btns[1] and btns[2].
        lateSib_ChangeHero = rectChangeSlotHero.GetSiblingIndex();

        panelTutorial[2].SetActive(true);
        rectChangeSlotHero.SetAsLastSibling();
        
        goInfo.SetActive(true);
        textInfo.text = "Tap button to Upgrade Level !!!";

        lateSib = btns[1].GetSiblingIndex();
        btns[1].SetAsLastSibling();

        panelTutorial[1].SetActive(true);

        parS_Effect_Btn.transform.position = btns[1].position;
        parS_Effect_Btn.gameObject.SetActive(true);
        parS_Effect_Btn.Clear();
        parS_Effect_Btn.Play();
    }

    void OnClick_SelectHero()
    {
        btns[1].SetSiblingIndex(lateSib);

        parS_Effect_Btn.gameObject.SetActive(false);

        StartCoroutine(delayOnClick_SelectHero());
    }

    IEnumerator delayOnClick_SelectHero()
    {
        yield return new WaitForSecondsRealtime(0.25f);
        
        Tutorial_ToUpgrade();
    }
    #endregion

    #region ToUpgrade

    int  lateSib_ChangeHero;

    public void Tutorial_ToUpgrade()
    {
        goInfo.SetActive(true);
        textInfo.text = "Tap button to Back";

        lateSib = btns[2].GetSiblingIndex();
        btns[2].SetAsLastSibling();

        parS_Effect_Btn.transform.position = btns[2].position;
        parS_Effect_Btn.gameObject.SetActive(true);
        parS_Effect_Btn.Clear();
        parS_Effect_Btn.Play();
    }
    
    void OnClick_ToUpgrade()
    {   
        // Restores the slot rect raised in Tutorial_SelectHero, then this step's own button.
        rectChangeSlotHero.SetSiblingIndex(lateSib_ChangeHero);

        btns[2].SetSiblingIndex(lateSib);
        
        goInfo.SetActive(false);

        parS_Effect_Btn.gameObject.SetActive(false);

        StartCoroutine(delayOnClick_ToUpgrade());
    }

    IEnumerator delayOnClick_ToUpgrade()
    {
        yield return new WaitForSecondsRealtime(0.25f);

        // GridLevel_2 runs between two quarter-second real-time waits, so the next step starts
        // about 0.5 s after the click.
        upgradeLevelManager.GridLevel_2();
        
        yield return new WaitForSecondsRealtime(0.25f);
        
        Tutorial_UpgradeLevel();
    }
    #endregion

    #region UpgradeLevel
    void Tutorial_UpgradeLevel()
    {
        // Enables the Button component so that this step's click can reach
        // OnClick_UpgradeLevelHero.
        btns[3].GetComponent<Button>().enabled = true;


        goInfo.SetActive(true);
        textInfo.text = "Tap button to Upgrade Level Hero !!!";

        lateSib = btns[3].GetSiblingIndex();
        btns[3].SetAsLastSibling();

        panelTutorial[3].SetActive(true);

        parS_Effect_Btn.transform.position = btns[3].position;
        parS_Effect_Btn.gameObject.SetActive(true);
        parS_Effect_Btn.Clear();
        parS_Effect_Btn.Play();
    }

    void OnClick_UpgradeLevelHero()
    {
        btns[3].SetSiblingIndex(lateSib);

        goInfo.SetActive(false);

        parS_Effect_Btn.gameObject.SetActive(false);

        StartCoroutine(delayOnClick_UpgradeLevelHero());
    }

    IEnumerator delayOnClick_UpgradeLevelHero()
    {
        // Waits a full real-time second, longer than the 0.25 s used by the other steps.
        yield return new WaitForSecondsRealtime(1f);

        Tutorial_BackHome();
    }

    #endregion

    #region BackHome
    void Tutorial_BackHome()
    {
        // Only this step and Tutorial_Fight raise a button without saving its index. The back and
        // fight buttons stay last.
        btns[4].SetAsLastSibling();


        parS_Effect_Btn.transform.position = btns[4].position;
        parS_Effect_Btn.gameObject.SetActive(true);
        parS_Effect_Btn.Clear();
        parS_Effect_Btn.Play();
    }

    void OnClick_BackHome()
    {
        // Hides goChangeHero instead of restoring sibling order; the tap effect is hidden as in
        // the other handlers.
        goChangeHero.SetActive(false);

        parS_Effect_Btn.gameObject.SetActive(false);

        StartCoroutine(delayOnClick_BackHome());
    }

    IEnumerator delayOnClick_BackHome()
    {
        yield return new WaitForSecondsRealtime(0.25f);

        Tutorial_Fight();
    }
    #endregion

    #region Fight
    void Tutorial_Fight()
    {
        goInfo.SetActive(true);
        textInfo.text = "Tap button to Fight";

        btns[5].SetAsLastSibling();

        // Reuses the first step's overlay panel for the final fight prompt.
        panelTutorial[0].SetActive(true);

        parS_Effect_Btn.transform.position = btns[5].position;
        parS_Effect_Btn.gameObject.SetActive(true);
        parS_Effect_Btn.Clear();
        parS_Effect_Btn.Play();
    }

    void OnClick_Tutorial_Fight()
    {
        // The last click only sets these two Logic flags. The hint, effect and panel stay as they
        // are here.
        Logic.isSetupButton = true;
        Logic.isStory = false;
    }
    #endregion
}
