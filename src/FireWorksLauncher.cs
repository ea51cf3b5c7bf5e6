/*
 * Launches a rocket-like rigidbody: held still for three seconds, then pushed by a constant
 * relative force until fuelTimer runs out. It then drops all force and spawns each prefab in load
 * one after another.
 */
using UnityEngine;

using System;

using System.Collections;

using UnityScript.Lang;

[Serializable]
public class FireWorksLauncher : MonoBehaviour
{
    public Vector3 force;
    public float targetForce;
    public float variationForce;
    public float fuelTimer;
    public Transform[] load;
    public float loadInterval;
    public FireWorksLauncher()
    {
        variationForce = 0.10f;
        fuelTimer = 5;
        loadInterval = 0.50f;
    }

    public virtual new IEnumerator Start()
    {
        // Kinematic keeps physics from moving the body during the three-second delay.
        rigidbody.isKinematic = true;
        yield return new WaitForSeconds(3);
        rigidbody.isKinematic = false;
        // Adds a random sideways tilt of up to variationForce on X and Z so launches differ.
        force.x += UnityEngine.Random.Range(- variationForce, variationForce);
        force.z += UnityEngine.Random.Range(- variationForce, variationForce);
    }

    public virtual new void FixedUpdate()
    {
        // Vertical thrust is reapplied every physics step along the body's own axes, so it follows
        // its rotation.
        force.y = targetForce;
        rigidbody.AddRelativeForce(force);
    }

    public virtual new void Update()
    {
        if (!(fuelTimer <= 0))
            fuelTimer -= Time.deltaTime;
        else
        {
            targetForce = 0;
            force = Vector3.zero;
            if (UnityScript.Lang.Extensions.get_length(load) != 0)
            {
                // Disabled first so Update cannot start the payload coroutine again on later
                // frames.
                enabled = false;
                StartCoroutine_Auto(FireLoad());
            }
        }
    }

    public virtual new IEnumerator FireLoad()
    {
        // Spawns in array order at the launcher's current pose, loadInterval seconds apart.
        for (int index = 0; index < UnityScript.Lang.Extensions.get_length(load); index++)
        {
            UnityEngine.Object.Instantiate(load[index], transform.position, transform.rotation);
            yield return new WaitForSeconds(loadInterval);
        }
    }

    public virtual new void Main()
    {
    }
}
