/*
 * Spawns a copy of touchParticle at this object's position and rotation whenever a trigger
 * collider enters, but no more than once per 0.2 seconds of accumulated frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchPointParticle : MonoBehaviour
{
    public Transform myTransform;

    private float hitCap;

    public Transform touchParticle;

    public TouchPointParticle()
    {
    }

    public virtual void Start()
    {
        this.myTransform = this.transform;
    }

    public virtual void Update()
    {
        this.hitCap = this.hitCap + Time.deltaTime;
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        // The timer starts at zero, so triggers in roughly the first 0.2 seconds spawn nothing.
        if (this.hitCap > 0.2f)
        {
            this.hitCap = 0f;
            Instantiate(this.touchParticle, this.myTransform.position, this.myTransform.rotation);
        }
    }
}
