/*
 * Shows an integer as a row of wei Num digit objects created by init and laid out horizontally by
 * align. setNumber writes digits from the least significant upward, hides leading zeros unless
 * showAll is set, and then positions the shown digits. TweenToNumber creates one NumEffect from
 * Effect_Link on first use and picks the ChangeTweenNum or SaleTweenNum path by its Name. Once
 * that effect exists, ReInit resets it instead of writing digits directly.
 */
using UnityEngine;

using System;
using System.Collections;
public class GameScoreScript : MonoBehaviour
{
	public Num num;
	public NumEffect Effect_Link;
	public string Name;
	public int wei;
	public string align = "center";
	public bool showAll;
	public float numWidth = 0.5f;
	public float Sale = 1f;
	private ArrayList NumList;
	public int crrrentScore;
	private NumEffect NumTween;
	
	public void ReInit (int InitScore)
	{
		if (NumTween != null)
		{
			if (NumTween.Name.Equals("ChangeTweenNum"))
			{
				((ChangeTweenNum)NumTween).reInit(InitScore);
			}
			else
			{
				if (NumTween.Name.Equals("SaleTweenNum"))
				{
					((SaleTweenNum)NumTween).reInit(InitScore);
				}
			}
		}
		else
		{
			setNumber(InitScore);
		}
	}
	
	/// <summary>
	/// init must run before setNumber, because NumList is created here. A second call appends wei
	/// more digits, but setNumber only reads the first wei.
	/// </summary>
	public void init ()
	{
		if (NumList == null)
		{
			NumList = new ArrayList();
		}
		int i = 0;
		while (i < wei)
		{
			Num numObj = (Num)Instantiate(num);
			numObj.transform.parent = transform;
			numObj.init(Name, showAll, Sale);
			NumList.Add(numObj);
			i++;
		}
		setNumber(crrrentScore);
	}
	
	/// <summary>
	/// On the ChangeTweenNum path, Value must hold addNum, plus callback, updateCallback and
	/// callbackTarget on the first call; delay is optional. On the SaleTweenNum path only SaleDelay
	/// is read, and only on the first call.
	/// </summary>
	public void TweenToNumber (int score, Hashtable Value)
	{
		// The effect is built once and reused, so settings passed on later calls are ignored.
		if (NumTween == null)
		{
			NumTween = (NumEffect)Instantiate(Effect_Link);
			NumTween.transform.parent = transform;
			if (NumTween.Name.Equals("ChangeTweenNum"))
			{
				Hashtable para = new Hashtable();
				para.Add("Callback", (string)Value["callback"]);
				para.Add("updateCallback", (string)Value["updateCallback"]);
				para.Add("CallbackTarget", (GameObject)Value["callbackTarget"]);
				((ChangeTweenNum)NumTween).init(this, crrrentScore, para);
			}
			else
			{
				if (NumTween.Name.Equals("SaleTweenNum"))
				{
					Hashtable IniPara = new Hashtable();
					if (Value != null && Value.ContainsKey("SaleDelay"))
					{
						IniPara.Add("SaleDelay", (float)Value["SaleDelay"]);
					}
					((SaleTweenNum)NumTween).init(this, crrrentScore, IniPara);
				}
				else
				{
					print("eroor=====init=========================");
				}
			}
		}
		if (NumTween.Name.Equals("ChangeTweenNum"))
		{
			Hashtable Hash = new Hashtable();
			Hash.Add("Score", score);
			Hash.Add("add", (int)Value["addNum"]);
			if (Value.Contains("delay"))
			{
				Hash.Add("delay", (float)Value["delay"]);
			}
			((ChangeTweenNum)NumTween).Change(Hash);
		}
		else
		{
			if (NumTween.Name.Equals("SaleTweenNum"))
			{
				Hashtable HashT1 = new Hashtable();
				HashT1.Add("Score", score);
				((SaleTweenNum)NumTween).Change(HashT1);
			}
			else
			{
				print("eroor=====cahnge=========================");
			}
		}
	}
	
	public void setNumber (int score)
	{
		// Moving to a lower score resets all wei digits before the new ones are written.
		if (score < crrrentScore)
		{
			int j = 0;
			while (j < wei)
			{
				((Num)NumList[j]).Reset();
				j++;
			}
		}
		crrrentScore = score;
		int numWei = 0;
		int i = 0;
		while (i < wei)
		{
			int num = 0;
			// The ones digit is written unconditionally, so a score of 0 still shows one digit.
			if (i == 0)
			{
				numWei++;
				num = score % 10;
				((Num)NumList[i]).setNum(num);
			}
			else
			{
				// Example: score 4072 at i = 2 gives floor(4072 / 100) = 40, and 40 % 10 = 0.
				num = (int)(Mathf.Floor(score / Mathf.Pow(10f, i)) % 10);
				Num numObj = NumList[i] as Num;
				// A zero digit is kept when higher digits exist. For 4072 at i = 2, the score
				// exceeds 10^3 - 1 = 999, so the inner 0 is shown.
				if (num > 0 || (num == 0 && numObj.visible && score != 0) || score > Mathf.Pow(10f, i + 1) - 1)
				{
					numWei++;
					numObj.setNum(num);
				}
				else
				{
					// With showAll the loop stops at the first leading zero, and numWei is then
					// forced to wei so that every digit is positioned.
					if (showAll)
					{
						break;
					}
					// A visible leading digit is hidden with -1 and the scan goes on. The first
					// already hidden digit ends the loop.
					if (numObj.visible)
					{
						numObj.setNum(-1);
					}
					else
					{
						break;
					}
				}
			}
			i++;
		}
		if (showAll)
		{
			numWei = wei;
		}
		if (numWei > 0)
		{
			int k = 0;
			while (k < numWei)
			{
				Num numObj = NumList[k] as Num;
				numObj.transform.position = new Vector3(transform.position.x + getpositionX(k, numWei), transform.position.y, 0f);
				k++;
			}
		}
	}
	
	/// <summary>
	/// p counts from the ones digit. Centred with weiNum 3 and numWidth 0.5, p = 0, 1, 2 gives 0.5,
	/// 0 and -0.5. With weiNum 4, p = 0 gives 0.75 and p = 3 gives -0.75. Left alignment with
	/// weiNum 3 puts p = 0 at 1.25 and p = 2 at 0.25.
	/// </summary>
	private float getpositionX (int p, int weiNum)
	{
		if (align.Equals("left"))
		{
			p = weiNum - p - 1;
			return numWidth * p + numWidth / 2f;
		}
		if (align.Equals("right"))
		{
			return -numWidth * p - numWidth / 2f;
		}
		if (weiNum % 2 == 1)
		{
			return (Mathf.Floor(weiNum / 2) - p) * numWidth;
		}
		return (Mathf.Floor(weiNum / 2) - p) * numWidth - numWidth / 2f;
	}
	
	/// <summary>
	/// Destroying this GameObject also removes the Num digits, which init parented to it.
	/// </summary>
	public void Dispose ()
	{
		if (NumTween != null)
		{
			NumTween.Dispose();
		}
		Destroy(gameObject);
	}
}
