using UnityEngine;

[System.Serializable]
public class Interface : MonoBehaviour 
{


			public static bool IsHitting (){
					var rString = false;
				if (Input.touchCount != 0 || Input.GetMouseButton(0)) rString = true;				
				return rString;		
			}
			
			public static void CheckForQuit (){
				if (Input.GetKeyUp(KeyCode.Escape)) Quit();
			}
			
			public static bool CheckForShake   () {
					bool rString = false;
				// At rest the device reports about 1g, so this needs a jolt of more than half
				// again gravity.
				if (Input.acceleration.magnitude > 1.5f) rString = true;
				return rString;
			}
			
			
			public static void Pause () {
			}
			
			public static void Quit () {
				Application.Quit();
			}
	

			public static GameObject ObjectFromHitUp (Vector2 inputPos){
					GameObject rString = null;
					rString = ObjectFromPosition(inputPos, Camera.main, -1);
			return rString;
			}
			
			public static GameObject ObjectFromHit (){
				return ObjectFromHit(Camera.main , -1);
			}
			
			public static GameObject ObjectFromHit (Camera cam){
				return ObjectFromHit(cam, -1);
			}
			
			public static GameObject ObjectFromHit (int layer){
				return ObjectFromHit(Camera.main, layer );
			}
			
			public static GameObject ObjectFromHit (Camera cam, int layer){
					GameObject rString = null;
					Vector2 checkPos = CheckForHit();
				// CheckForHit returns zero when nothing is pressed, so a real press exactly at the
				// screen origin is also treated as no hit.
				if (checkPos != new Vector2(0,0)) rString = ObjectFromPosition(checkPos, cam, layer);
			return rString;
			}
			
			
			public static GameObject ObjectFromPosition (Vector2 position){
			// Without a layer these overloads pass -1 as the raycast mask, which matches every
			// layer, as ObjectFromHit does.
			return ObjectFromPosition( position, Camera.main, -1);
			}
			
			public static GameObject ObjectFromPosition (Vector2 position, Camera cam){
			return ObjectFromPosition( position, cam, -1);
			}
			
			public static GameObject ObjectFromPosition (Vector2 position, int layer){
			return ObjectFromPosition(position, Camera.main, layer);
			}
			
			
			public static GameObject ObjectFromPosition (Vector2 position, Camera cam, int layer){
				GameObject rString = null;
				RaycastHit hit;
				
 	 			Ray ray = cam.ScreenPointToRay(position);
				// The layer argument is used as a bit mask, not a layer index.
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer)) rString = hit.collider.gameObject;
			return rString;	
			}
	
			
			
	
			public static Vector2 CheckForHit (){
					Vector2 rString = new Vector2();
				
				// Only a single touch counts; two or more touches fall through to the mouse and
				// Submit checks.
				if (Input.touchCount == 1){
					rString = (Input.GetTouch(0).position); // per touch detection
				}
				
				else if (Input.GetMouseButton(0)){
					rString = Input.mousePosition;
				}
				else if (Input.GetButton("Submit")){
						// Keyboard or gamepad submit uses the on-screen position of the object
						// named GuiPointer; if no such object exists, Find returns null and this
						// throws.
						Transform posx = GameObject.Find("GuiPointer").transform;
						
						Vector3 worldPos2 = Camera.main.WorldToScreenPoint(posx.position);
					
						rString = (worldPos2);
					
				}
				
			return rString;
			}
			
			
			public static Vector3 CheckForWorldHit (){
					return CheckForWorldHit(Camera.main);
			}
			
			public static Vector3 CheckForWorldHit (Camera cam){
					Vector2 hitPoint = CheckForHit();
					// A depth of 1 puts the world point one unit in front of the camera; a miss
					// still maps screen point (0,0) to a world position.
					Vector3 inputPos = new Vector3 (hitPoint.x, hitPoint.y, 1);
				return cam.ScreenToWorldPoint(inputPos);
			}
			
			
			public static Vector2 CheckForSwipe (){
					Vector2 rString = new Vector2();
				
				if (Input.touchCount == 1){
					if (Input.GetTouch(0).phase == TouchPhase.Moved) rString = Input.GetTouch(0).deltaPosition;
				}
				
				else if (Input.GetMouseButton(0)){
					rString.x = Input.GetAxis("Mouse X");
					rString.y = Input.GetAxis("Mouse Y");
				}
				
			return rString;
			}
		
			
			public static Vector3 CheckForPinch (){
				Vector3 rString = new Vector3();
				
				if (Input.touchCount == 2){
					if (Input.GetTouch(0).phase == TouchPhase.Moved) if (Input.GetTouch(1).phase == TouchPhase.Moved) {
					}
				}
				else{
					rString.x = Input.GetAxis("Mouse X");
					rString.y = Input.GetAxis("Mouse Y");
					// The scroll wheel is negated so that scrolling forward gives a negative z.
					rString.z = -Input.GetAxis("Mouse ScrollWheel");	
				}
			return rString;
			}
		
			
			public static void ObjectSelect (Transform obj) {
				ObjectSelect(obj.gameObject);
			}
			
			public static void ObjectSelect (GameObject obj) {
			}
			
			public static void ObjectsDeselect () {
			}

}
