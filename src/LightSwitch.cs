/*
 * When setToWorldLight is ticked, in the editor or at runtime, copies this object's rotation,
 * light color and intensity onto the object named "Directional light" and sets the scene's ambient
 * and fog colors. It then clears the flag and disables itself.
 */
using UnityEngine;

	[System.Serializable]
	[ExecuteInEditMode]
	public class LightSwitch : MonoBehaviour {
	
	
	public Color lightColor;
	public float lightIntensity = 0.5f;
	public Color ambientLightColor;
	public Color fogColor;
	public bool setToWorldLight;
	
	
	virtual public void Start (){
	} virtual public void Update (){
		if(setToWorldLight){
			setToWorldLight = false;
			Light enviromentLight = (Light)GameObject.Find("Directional light").GetComponent(typeof(Light));
			
			enviromentLight.transform.rotation = transform.rotation;
			enviromentLight.light.color = lightColor;
			enviromentLight.light.intensity = lightIntensity;
			RenderSettings.ambientLight = ambientLightColor;
			RenderSettings.fogColor = fogColor;
			enabled = false;
		}
	}
	virtual public void Main(){}
}
