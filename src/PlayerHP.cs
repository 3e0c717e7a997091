using UnityEngine;

public enum SkillID
{
    Enemy_Skill_B
}

/// <summary>
/// The player's health, and the damage that each skill deals, indexed by SkillID.
/// </summary>
public class PlayerHP : MonoBehaviour
{
    public float hp;

    [SerializeField] float[] damage;

    public void ChangeHealth(SkillID skill, float ratio)
    {
        hp -= damage[(int)skill] * ratio;
    }
}
