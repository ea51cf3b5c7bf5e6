/*
 * Each frame, turns the device's accelerometer tilt into this object's local rotation, at 90
 * degrees per unit of acceleration on X and Z.
 */
using UnityEngine;
[System.Serializable]
public class TorqueCaller : MonoBehaviour
{
    private Transform myTransform;
    private MineCartEngine mineCartEngine;
    public bool normalize1;
    public float speed;
    public TorqueCaller()
    {
        this.speed= 10;
    }

    public virtual void Start()
    {
        myTransform= this.transform;
        mineCartEngine=((MineCartEngine)GameObject.Find("MineCart").GetComponent(typeof(MineCartEngine)));
    }

    public virtual void Update()
    {
        Vector3 tilt=Vector3.zero;
        tilt.x= Input.acceleration.x;
        tilt.z= -Input.acceleration.y;
        // When enabled, caps tilt length at 1: (0.8,0,0.8) has sqrMagnitude 1.28 and becomes about
        // (0.71,0,0.71).
        if(normalize1&&!(tilt.sqrMagnitude<=1))
            tilt.Normalize();
        // tilt.z is already the negated acceleration.y, so the Z angle here equals acceleration.y
        // times 90.
        Vector3 targetEuler=new Vector3(tilt.x*90, 0, -tilt.z*90);
        Quaternion rotation=myTransform.localRotation;
        rotation.eulerAngles= targetEuler;
        myTransform.localRotation= rotation;
    }

}
