/*
 * After an optional delay, merges the meshes of this object and its children into one mesh on this
 * object's own filter, then disables or destroys the source objects and removes this component.
 * Each part's matrix is taken relative to this object's parent, so once this object's local scale,
 * position and rotation are reset, the merged mesh appears where the parts were.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class MeshCombinerTooly : MonoBehaviour 
{

	private bool deleteMergedMeshes = true;
	public int allowDetail  = 1;
	public bool createMeshCollider;
	
	IEnumerator Start () 
	{
		// allowDetail is waited as whole seconds; zero or less combines at once.
		if (allowDetail > 0) yield return new WaitForSeconds(allowDetail);

	    Component[] filters = GetComponentsInChildren( typeof(MeshFilter) );

	    // GetComponentsInChildren also returns this object's own required filter, so a length of
	    // one means there are no children to merge.
	    if (filters.Length == 1) print("No combine objects found");
	    else
	    {
		    for( var i = 0;i < filters.Length;i++) { filters[i] = (MeshFilter)filters[i]; }

		    // Every merged part is drawn with the material of the second filter found.
		    Material thisMaterial = filters[1].transform.renderer.sharedMaterial;
		    CombineInstance[] combine = new CombineInstance[filters.Length];
		    
		    var i1 = 0;
		    	    
		    while( i1 < filters.Length ) 
		    {
		      combine[i1].mesh = ((MeshFilter)filters[i1].GetComponent( typeof(MeshFilter) )).sharedMesh;
		      // Matrices relative to the parent are baked into the vertices, which is why this
		      // object's local transform is reset to identity below.
		      combine[i1].transform = (transform.parent ? transform.parent.worldToLocalMatrix : Matrix4x4.identity) * filters[i1].transform.localToWorldMatrix;
		      if (deleteMergedMeshes)
		      {
		      		// Entry 0 is only deactivated, never destroyed; this object is switched back
		      		// on after the merge.
		      		if (i1 == 0) filters[i1].gameObject.SetActive(false);
					else Destroy(filters[i1].gameObject);
		      } else filters[i1].gameObject.SetActive(false);
		      
		      i1 ++;
		    }
	
		    ((MeshFilter)transform.GetComponent( typeof(MeshFilter) )).mesh = new Mesh();
		    ((MeshFilter)transform.GetComponent( typeof(MeshFilter) )).mesh.CombineMeshes( combine );
		    transform.gameObject.SetActive(true);
		    //need to set localscal to 1 before reset local position
		    transform.localScale = new Vector3(1,1,1);
		    transform.localPosition = Vector3.zero;
		    
		    
			
			
			Quaternion localRot = transform.localRotation;
			localRot.eulerAngles = Vector3.zero;
			transform.localRotation = localRot;
			

		    transform.renderer.material = thisMaterial;
		    
		    // create the collider after everything if wished
		    if (createMeshCollider)
		    {
		    	MeshCollider thisCollider = (MeshCollider)gameObject.AddComponent(typeof(MeshCollider));
				thisCollider.sharedMesh = ((MeshFilter)GetComponent( typeof(MeshFilter) )).mesh;
		    }
		    // Removing the component stops the merge from running again.
		    Destroy(this);
	    }
	    
	}
}
