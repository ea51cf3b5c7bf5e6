using UnityEngine;

/// <summary>
/// Lets Unity save these fields and show them in the inspector.
/// </summary>
[System.Serializable]
public class levelSettings
{
    public Vector3 playerStartPoint;        // Initial player position
    public Quaternion playerSpawnRotation;  // Initial player rotation
    public float checkpointTime;
}
