/*
 * While slowOnHit is set, each Update overwrites Time.timeScale with timeSacleOnHit; Instance is
 * the last manager to wake.
 */
using UnityEngine;

public class SlowMotionManager : MonoBehaviour
{
    public static SlowMotionManager Instance;

    public bool slowOnHit;

    public float timeSacleOnHit = 1;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (slowOnHit)
        {
            Time.timeScale = timeSacleOnHit;
        }
    }
}
