/*
 * When a collider tagged Player enters this trigger, it applies the skill damage, scaled by
 * ratioDame, to that object's PlayerHP. It then plays two particle effects and deactivates itself,
 * so it does not trigger again until it is re-enabled.
 */
using UnityEngine;

public class TriggerSkillBoss : MonoBehaviour
{
    public ParticleSystem parEA;
    public ParticleSystem parEB;

    public SkillID skillId = SkillID.Enemy_Skill_B;

    [Space, SerializeField] float ratioDame = 1;

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            coll.GetComponent<PlayerHP>().ChangeHealth(skillId, ratioDame);

            parEA.gameObject.SetActive(true);
            parEA.Play();

            parEB.gameObject.SetActive(true);
            parEB.Play();

            gameObject.SetActive(false);
        }
    }
}
