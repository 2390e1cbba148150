/*
 * Both page-opening methods have empty bodies, so calling them does nothing.
 */
using UnityEngine;

public class IphoneInterface : PhoneInterface
{
	public void OpenRatePage ()
	{
	}
	
	public void OpenTuijianPage ()
	{
	}
}
