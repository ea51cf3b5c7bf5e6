/*
 * Serializable quality settings; defaults are detail 4, view distance 350 and fog on.
 */
using System;

[Serializable]
public class qualitySet{

	public UnityEngine.Shader shader;
	public int unityQuality;
	public int detailSetting=4;
	public int viewDistance=350;
	public bool fog=true;
}
