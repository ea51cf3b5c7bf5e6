/*
 * Serializable wrapper holding one array of Transform references.
 */
using System;

[Serializable]
public class transformLists{

	public UnityEngine.Transform[] transforms;
}
