/*
 * Animates a gear-lever GUI. Gear maps MineCartEngine.enginePower to a gear number and sets
 * MineCartEngine.speedLimit. When the gear changes, it picks a new roller angle and lever height
 * and enables this component. Update eases both toward their targets and disables itself once
 * close, so it runs only after a change.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class LeverGears : MonoBehaviour
{
	private Transform lever;

	private Transform gearRoll;

	public int lastChange;

	public int gear;

	private float targetRot;

	private float leverTargetPos;

	public LeverGears()
	{
		// -10 matches no gear value, so the first Gear call always counts as a change.
		gear = lastChange = -10;
	}

	public new virtual void Start()
	{
		// Both transforms are found by path and must exist before Update runs.
		lever = GameObject.Find("SYSTEM/GuiButtons/lever/levercenter/Pointer").transform;
		gearRoll = GameObject.Find("SYSTEM/GuiButtons/lever/GearRoller").transform;
	}

	public new virtual void Update()
	{
		float rollZ = Mathf.LerpAngle(gearRoll.localEulerAngles.z, targetRot, 10f * Time.deltaTime);
		Vector3 rollAngles = gearRoll.localEulerAngles;
		rollAngles.z = rollZ;
		gearRoll.localEulerAngles = rollAngles;
		float leverY = Mathf.Lerp(lever.transform.localPosition.y, leverTargetPos, 10f * Time.deltaTime);
		Vector3 leverPos = lever.transform.localPosition;
		leverPos.y = leverY;
		lever.transform.localPosition = leverPos;
		// Once the roller is within 10 degrees and the lever within 0.02, both snap to their
		// targets and the component stops.
		if (!(Mathf.Abs(gearRoll.localEulerAngles.z - targetRot) >= 10f))
		{
			if (!(Mathf.Abs(lever.transform.localPosition.y - leverTargetPos) >= 0.02f))
			{
				Vector3 finalAngles = gearRoll.localEulerAngles;
				finalAngles.z = targetRot;
				gearRoll.localEulerAngles = finalAngles;
				Vector3 finalLeverPos = lever.transform.localPosition;
				finalLeverPos.y = leverTargetPos;
				lever.transform.localPosition = finalLeverPos;
				enabled = false;
			}
		}
	}

	public new virtual void Gear()
	{
		// Thresholds are checked from highest power down: power 10 gives gear 3 with limit 45,
		// power 0 falls through to gear 0, and every negative gear keeps limit 12.
		if (MineCartEngine.enginePower >= 29)
		{
			gear = 4;
			MineCartEngine.speedLimit = 95;
		}
		else if (MineCartEngine.enginePower >= 13)
		{
			gear = 4;
			MineCartEngine.speedLimit = 56;
		}
		else if (MineCartEngine.enginePower >= 9)
		{
			gear = 3;
			MineCartEngine.speedLimit = 45;
		}
		else if (MineCartEngine.enginePower >= 6)
		{
			gear = 2;
			MineCartEngine.speedLimit = 23;
		}
		else if (MineCartEngine.enginePower >= 2)
		{
			gear = 1;
			MineCartEngine.speedLimit = 12;
		}
		else if (MineCartEngine.enginePower <= -13)
		{
			gear = -4;
			MineCartEngine.speedLimit = 12;
		}
		else if (MineCartEngine.enginePower <= -9)
		{
			gear = -3;
			MineCartEngine.speedLimit = 12;
		}
		else if (MineCartEngine.enginePower <= -6)
		{
			MineCartEngine.speedLimit = 12;
			gear = -2;
		}
		else if (MineCartEngine.enginePower < -1)
		{
			gear = -1;
			MineCartEngine.speedLimit = 12;
		}
		else if (MineCartEngine.enginePower >= -1)
		{
			gear = 0;
			MineCartEngine.speedLimit = 12;
		}
		if (gear != lastChange)
		{
			// Lever height follows power, limited to ±0.18.
			leverTargetPos = Mathf.Clamp(MineCartEngine.enginePower / 15 * 0.18f, -0.18f, 0.18f);
			lastChange = gear;
			if (gear >= 0)
			{
				// Forward gears turn the roller 60 degrees per gear plus 60, so gear 3 gives 240;
				// reverse gears use 0.
				targetRot = 60 + gear * 60;
			}
			else
			{
				targetRot = 0f;
			}
			enabled = true;
		}
	}

	public new virtual void Main()
	{
	}
}
