/*
 * Drives a group of particle systems as one effect. Awake collects every ParticleSystem under this
 * object, and the public methods play, stop, scale or set render order on that whole set. When
 * autoDestroy is on, Update checks each frame whether the effect has finished and then destroys
 * the object. Finished means either that mainParticle alone has stopped, or that every collected
 * system has stopped. onMainEffectEndCallback runs when the main system ends, and
 * onEffectEndCallback runs just before destruction.
 */
using UnityEngine;

public class EffectCtrl : MonoBehaviour
{
    public ParticleSystem[] particles;

    public ParticleSystem mainParticle;

    public bool autoDestroy = false;
    /// <summary>
    /// When true, only mainParticle decides when the effect ends, so with mainParticle null the
    /// object is never destroyed automatically.
    /// </summary>
    public bool autoDestroyByMainParticle = true;
    public delegate void OnEffectEnd();
    public OnEffectEnd onEffectEndCallback;
    public OnEffectEnd onMainEffectEndCallback;

    void Awake()
    {
        // The true argument includes inactive children; a ParticleSystem on this object itself is
        // also part of the array.
        particles = GetComponentsInChildren<ParticleSystem>(true);

    }

    void Update()
    {
        if (autoDestroy)
        {
            if (autoDestroyByMainParticle)
            {
                if(mainParticle != null && IsMainParticleNotAlive())
                {
                    if (onEffectEndCallback != null)
                        onEffectEndCallback();
                    Destroy(gameObject);
                }
            }
            else
            {
                // An empty array would make IsAllParticlesNotAlive return true and destroy the
                // object on its first frame; a null array would throw inside the loop.
                if (particles == null || particles.Length == 0)
                {
                    return;
                }

                if(mainParticle != null && IsMainParticleNotAlive())
                {
                    if (onMainEffectEndCallback != null)
                        onMainEffectEndCallback();
                    // Clearing mainParticle makes onMainEffectEndCallback fire only once; later
                    // frames skip this branch and wait for the rest.
                    mainParticle = null;
                }

                if (IsAllParticlesNotAlive())
                {
                    if(onEffectEndCallback != null)
                        onEffectEndCallback();
                    Destroy(gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Returns false and logs a warning for a null or empty array, which turns every public setter
    /// below into a no-op.
    /// </summary>
    bool CheckParticles()
    {
        if (particles == null)
        {
            Debug.LogWarning("particleSystem == nul");
            return false;
        }

        if (particles.Length == 0)
        {
            Debug.LogWarning("particles.Length == 0");
            return false;
        }

        return true;
    }

    bool IsAllParticlesNotAlive()
    {
        foreach (ParticleSystem ps in particles)
        {
            // A system counts as done if it has no live particles or is not playing, so a stopped
            // system whose particles are still fading already counts as finished.
            if (ps.IsAlive() && ps.isPlaying)
            {
                return false;
            }
        }

        return true;
    }

    bool IsMainParticleNotAlive()
    {
        if (mainParticle.IsAlive() && mainParticle.isPlaying)
        {
            return false;
        }

        return true;
    }

    public void SetSize(float scale)
    {
        if (!CheckParticles())
        {
            return;
        }

        foreach (ParticleSystem ps in particles)
        {
            // Multiplies the current value, so calls compound: SetSize(2) twice gives four times
            // the original start size.
            ps.startSize *= scale;
        }
    }

    public void SetEffectParent(Transform trans)
    {
        // Passing true keeps the effect's world position, rotation and scale when the parent
        // changes.
        transform.SetParent(trans, true);
    }

    public void SetRendererQ(int rendererQ) {
        if (!CheckParticles()) {
            return;
        }

        foreach (ParticleSystem ps in particles) {
            // Reading material gives each renderer its own material instance, so the queue change
            // does not touch other objects that share the asset.
            ps.GetComponent<Renderer>().material.renderQueue = rendererQ;
        }
    }

    public void SetSortingOrder(int sortOrder) {
        if (!CheckParticles()) {
            return;
        }

        foreach (ParticleSystem ps in particles) {
            ps.GetComponent<Renderer>().sortingOrder = sortOrder;
        }
    }

    public void PlayEffect()
    {
        if (!CheckParticles())
        {
            return;
        }
        
        foreach (var ps in particles)
        {
            ps.Play();
        }
    }

    public void StopEffect()
    {
        if (!CheckParticles())
        {
            return;
        }

        foreach (var ps in particles)
        {
            ps.Stop();
        }
    }
}
