/*
 * Singleton holder whose Vibrate triggers device vibration through Unity's Handheld API.
 */
using UnityEngine;

namespace Ixberex
{
	public class UtilityMgr : TSingleton<UtilityMgr>
	{
		public UtilityMgr ()
		{
		}

		public void Vibrate()
		{
			Handheld.Vibrate ();
		}
	}
}
