/*
 * Deactivates its own GameObject in any frame where none of its child particle systems, inactive
 * ones included, is still playing.
 */
using UnityEngine;

public class LotteryEffectCtr : MonoBehaviour
{
    public ParticleSystem[] partics;

    void Start()
    {
        partics = transform.GetComponentsInChildren<ParticleSystem>(true);
    }

    void Update()
    {
        if (!gameObject.activeSelf) { return; }

        bool dd = true;
        for (int i = 0; i < partics.Length; i++)
        {
            if (partics[i].isPlaying)
                dd = false;
        }
        if (dd)
            gameObject.SetActive(false);
    }
}
