/*
 * Gives this object a randomly chosen face mesh when it starts.
 */
using System;
using UnityEngine;

[Serializable]
public class MinerFace : MonoBehaviour {
    public Mesh[] face;

    public MinerFace() {
    }

    public virtual void Start() {
        var meshFilter = (MeshFilter)GetComponent(typeof(MeshFilter));
        // Integer Range excludes its maximum, so the index stays within the array.
        meshFilter.mesh = face[UnityEngine.Random.Range(0, face.Length)];
    }

    public virtual void Main() {
    }
}
