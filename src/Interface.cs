/*
 * Static helpers that turn touch, mouse, Submit-button and accelerometer input into screen points,
 * world points, swipe and zoom deltas, or the GameObject under a point. CheckForHit is the shared
 * source of a screen position: ObjectFromHit raycasts from it through a camera via
 * ObjectFromPosition, and CheckForWorldHit projects it into the world. No state is kept, so every
 * call reads the current frame's input.
 */
using UnityEngine;

[System.Serializable]
public class Interface : MonoBehaviour 
{


			public static bool IsHitting (){
					var result = false;
				if (Input.touchCount != 0 || Input.GetMouseButton(0)) result = true;				
				return result;		
			}
			
			public static void CheckForQuit (){
				if (Input.GetKeyUp(KeyCode.Escape)) Quit();
			}
			
			public static bool CheckForShake   () {
					bool result = false;
				// Input.acceleration is in units of gravity, so a device at rest reads about 1 and
				// only a jolt past 1.5 counts as a shake.
				if (Input.acceleration.magnitude > 1.5f) result = true;
				return result;
			}
			
			
			public static void Pause () {
			}
			
			public static void Quit () {
				Application.Quit();
			}
	

			public static GameObject ObjectFromHitUp (Vector2 inputPos){
			return ObjectFromPosition(inputPos, Camera.main, -1);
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
					GameObject result = null;
					Vector2 checkPos = CheckForHit();
				// CheckForHit returns the zero vector when nothing is pressed, so a press exactly
				// at pixel (0,0) is also treated as no hit and yields null.
				if (checkPos != new Vector2(0,0)) result = ObjectFromPosition(checkPos, cam, layer);
			return result;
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
				GameObject result = null;
				RaycastHit hit;
				
 	 			Ray ray = cam.ScreenPointToRay(position);
				// The ray has no length limit, and if it hits no collider in the mask the method
				// returns null.
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer)) result = hit.collider.gameObject;
			return result;	
			}
	
			
			
	
			public static Vector2 CheckForHit (){
					Vector2 result = new Vector2();
				
				// Only a single touch counts here; with two or more touches the mouse and Submit
				// checks are used instead.
				if (Input.touchCount == 1){
					result = Input.GetTouch(0).position; // per touch detection
				}
				
				else if (Input.GetMouseButton(0)){
					result = Input.mousePosition;
				}
				else if (Input.GetButton("Submit")){
						// For button input the point comes from projecting the GuiPointer object's
						// world position onto the screen, and the object is looked up again on
						// every call.
						Transform pointer = GameObject.Find("GuiPointer").transform;
						
						Vector3 screenPos = Camera.main.WorldToScreenPoint(pointer.position);
					
						result = screenPos;
					
				}
				
			return result;
			}
			
			
			public static Vector3 CheckForWorldHit (){
					return CheckForWorldHit(Camera.main);
			}
			
			public static Vector3 CheckForWorldHit (Camera cam){
					Vector2 hitPoint = CheckForHit();
					// A z of 1 places the world point one unit in front of the camera.
					Vector3 inputPos = new Vector3 (hitPoint.x, hitPoint.y, 1);
				return cam.ScreenToWorldPoint(inputPos);
			}
			
			
			public static Vector2 CheckForSwipe (){
					Vector2 result = new Vector2();
				
				if (Input.touchCount == 1){
					if (Input.GetTouch(0).phase == TouchPhase.Moved) result = Input.GetTouch(0).deltaPosition;
				}
				
				else if (Input.GetMouseButton(0)){
					// The mouse axes give a per-frame movement delta, like the touch deltaPosition
					// used above.
					result.x = Input.GetAxis("Mouse X");
					result.y = Input.GetAxis("Mouse Y");
				}
				
			return result;
			}
		
			
			public static Vector3 CheckForPinch (){
				Vector3 result = new Vector3();
				
				if (Input.touchCount == 2){
					if (Input.GetTouch(0).phase == TouchPhase.Moved) if (Input.GetTouch(1).phase == TouchPhase.Moved) {
					}
				}
				else{
					// Outside a two-touch gesture, the mouse axes and the negated scroll wheel
					// fill x, y and z.
					result.x = Input.GetAxis("Mouse X");
					result.y = Input.GetAxis("Mouse Y");
					result.z = -Input.GetAxis("Mouse ScrollWheel");	
				}
			return result;
			}
		
			
			public static void ObjectSelect (Transform obj) {
				ObjectSelect(obj.gameObject);
			}
			
			public static void ObjectSelect (GameObject obj) {
			}
			
			public static void ObjectsDeselect () {
			}

}
