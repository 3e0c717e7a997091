/*
 * Shows an animated pop-up one real-time second after this object is enabled, and hides it when
 * the object is disabled while posting the touch-screen event. ShowExit and HideExit play a click
 * sound and open or close a second pop-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NorroTec;

public class TouchScreenControl : MonoBehaviour
{
    [SerializeField] AnimatorPopUpScript animVS;
    [SerializeField] AnimatorPopUpScript animExit;

    public void ShowExit()
    {
        SOUND.Instance.OnClick_Canh();
        animExit.show();
    }

    public void HideExit()
    {
        SOUND.Instance.OnClick_Canh();
        animExit.hide();
    }

    void OnEnable()
    {
        StartCoroutine(delayAnim());
    }

    IEnumerator delayAnim()
    {
        // Real-time wait, so the delay still ends while Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1f);
        animVS.gameObject.SetActive(true);
        animVS.showII();
    }

    void OnDisable()
    {
        StopAllCoroutines();
        animVS.gameObject.SetActive(false);
        this.PostEvent(EventID.OnClickTouchScreen);
    }
}
