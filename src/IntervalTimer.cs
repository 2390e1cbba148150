/*
 * Per-frame timer run from LateUpdate on Time.time that reports to a target object, or to its own
 * object, via SendMessage. loopType 1 calls the update handler every timeValue seconds. Type 2
 * sends the update handler a Percent entry each frame until the limit, then calls the complete
 * handler once. Type 3 calls its handler once after the time. An optional delay runs first, and a
 * LastTime of 0 marks "not started yet", stamped on the first running frame.
 */
using System;
using UnityEngine;
using System.Collections;

public class IntervalTimer : MonoBehaviour
{
	/// <summary>
	/// Static and shared by all instances; incremented per construction and never decremented.
	/// </summary>
	public static int ID = 0;
	private bool Running;
	private bool Pause;
	private float PauseTimes;
	private string updateHandle;
	private GameObject updatetarget;
	private Hashtable updatePara;
	private float timeValue;
	private float LastTime;
	private float loopType;
	private float DelayTime;
	private string completeHandle;
	private Hashtable completePara;
	[HideInInspector]
	public int Ease;
	
	public IntervalTimer ()
	{
		ID++;
	}
	
	/// <summary>
	/// Takes effect only while running, and the next elapsed-time check uses the new value.
	/// </summary>
	public void UpdateTimeValue (float t)
	{
		if (Running)
		{
			timeValue = t;
		}
	}
	
	public void StartIntervalLoop (string OnUpdate, Hashtable OnUpdatePara, GameObject Target, float time, float delay)
	{
		loopType = 1;
		updateHandle = OnUpdate;
		updatePara = OnUpdatePara;
		updatetarget = Target;
		timeValue = time;
		DelayTime = delay;
		Running = true;
	}
	
	/// <summary>
	/// The one-time handler is kept in the update slots, so ChangeCompletePara and
	/// GetCompleteParavalue act on its table.
	/// </summary>
	public void StartIntervalOneTime (string OnComplete, Hashtable OnCompletePara, GameObject Target, float time, float delay)
	{
		loopType = 3;
		updateHandle = OnComplete;
		updatePara = OnCompletePara;
		updatetarget = Target;
		timeValue = time;
		DelayTime = delay;
		Running = true;
	}
	
	public void StartIntervalLoopInTimer (string OnUpdate, Hashtable OnUpdatePara, GameObject Target, string OnComplete, Hashtable OnCompletePara, float Limittime, float delay)
	{
		loopType = 2;
		updateHandle = OnUpdate;
		updatePara = OnUpdatePara;
		updatetarget = Target;
		completeHandle = OnComplete;
		// Without its own table, completion receives the update table, including its last Percent
		// entry.
		if (OnCompletePara == null)
		{
			completePara = OnUpdatePara;
		}
		else
		{
			completePara = OnCompletePara;
		}
		timeValue = Limittime;
		DelayTime = delay;
		Running = true;
	}
	
	private void LateUpdate ()
	{
		if (Running && !Pause)
		{
			// Example with delay 2: the first frame at t = 5 stamps LastTime = 5. At t = 7 the
			// delay ends and LastTime returns to 0, so the next frame restamps it and the interval
			// counts from there.
			if (LastTime == 0)
			{
				LastTime = Time.time;
			}
			if (DelayTime > 0)
			{
				float currentTime = Time.time;
				if (currentTime - LastTime >= DelayTime)
				{
					DelayTime = 0;
					LastTime = 0;
				}
			}
			else
			{
				if (loopType == 1)
				{
					float currentTime = Time.time;
					if (currentTime - LastTime >= timeValue)
					{
						// Restamping with the firing frame's time means lateness is not carried
						// into the next interval.
						LastTime = currentTime;
						if (updateHandle != null)
						{
							CallBack(updateHandle, updatePara);
						}
					}
				}
				if (loopType == 2)
				{
					float currentTime = Time.time;
					if (currentTime - LastTime >= timeValue)
					{
						// Running and LastTime are cleared before the callback, so the handler
						// may start the timer again.
						Running = false;
						LastTime = 0;
						CallBack(completeHandle, completePara);
					}
					else
					{
						// Example: a limit of 4 with 1 s elapsed gives 0.25. The update handler
						// never sees 1, because reaching the limit takes the completion branch.
						float percent = (currentTime - LastTime) / timeValue;
						if (updatePara == null)
						{
							updatePara = new Hashtable();
						}
						// Percent is written into the table passed to StartIntervalLoopInTimer, or
						// into a new table when none was given.
						if (updatePara.ContainsKey("Percent"))
						{
							updatePara["Percent"] = percent;
						}
						else
						{
							updatePara.Add("Percent", percent);
						}
						CallBack(updateHandle, updatePara);
						
					}
				}
				if (loopType == 3)
				{
					float currentTime = Time.time;
					if (currentTime - LastTime >= timeValue)
					{
						// Cleared before the callback, as in type 2, so the handler can restart
						// the timer.
						Running = false;
						LastTime = 0;
						if (updateHandle != null)
						{
							CallBack(updateHandle, updatePara);
						}
					}
				}
			}
		}
	}
	
	public void PauseTimer ()
	{
		if (Running && !Pause)
		{
			PauseTimes = Time.time;
			Pause = true;
		}
	}
	
	public void ResumeTimer ()
	{
		if (Pause)
		{
			// Shifts the start by the paused span. Paused at 12 and resumed at 15 turns LastTime
			// 10 into 13, keeping 2 s elapsed. A timer paused before its first timed frame stays
			// unstarted.
			if (LastTime != 0)
			{
				LastTime = LastTime + Time.time - PauseTimes;
			}
			Pause = false;
		}
	}
	
	/// <summary>
	/// Writes to updatePara, which must be non-null. Replacing an existing key avoids the exception
	/// Hashtable.Add throws on duplicates.
	/// </summary>
	public void ChangeCompletePara (object Key, object Value)
	{
		if (updatePara.Contains(Key))
		{
			updatePara.Remove(Key);
		}
		updatePara.Add(Key, Value);
	}
	
	public object GetCompleteParavalue (object Key)
	{
		if (updatePara.Contains(Key))
		{
			return updatePara[Key];
		}
		return null;
	}
	
	/// <summary>
	/// Returns the full timeValue before the first timed frame, the remaining time clamped at 0
	/// while running, and 0 when stopped. For type 1 this is the time to the next tick.
	/// </summary>
	public float GetOnTimeLeftTime ()
	{
		if (Running)
		{
			if (LastTime == 0)
			{
				return timeValue;
			}
			float currentTime = Time.time;
			float LeftTime = timeValue - (currentTime - LastTime);
			if (LeftTime <= 0)
			{
				return 0;
			}
			return LeftTime;
		}
		return 0;
	}
	
	public bool isRunning ()
	{
		return Running;
	}
	
	private void CallBack (string callbackType, Hashtable callbackPara)
	{
		GameObject target;
		if (updatetarget == null)
		{
			target = gameObject;
		}
		else
		{
			target = updatetarget;
		}
		if (callbackPara != null)
		{
			target.SendMessage(callbackType, callbackPara);
		}
		else
		{
			target.SendMessage(callbackType);
		}
	}
	
	/// <summary>
	/// Pause, timeValue and PauseTimes are left unchanged, so a timer cleared while paused stays
	/// paused after a restart until ResumeTimer.
	/// </summary>
	public void ClearInterval ()
	{
		Ease = 0;
		loopType = 0;
		LastTime = 0;
		DelayTime = 0;
		Running = false;
		updateHandle = null;
		updatePara = null;
		updatetarget = null;
		completeHandle = null;
		completePara = null;
	}
	
	public void Dispose ()
	{
		ClearInterval();
		Destroy(gameObject);
	}
}
