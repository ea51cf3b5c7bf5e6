/*
 * An empty MonoBehaviour whose constructor, Start, Update and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class RenderTest : MonoBehaviour
{
    public RenderTest()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
    
    public virtual void Main()
    {
    }
}
