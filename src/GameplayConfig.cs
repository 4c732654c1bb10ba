/*
 * Scene singleton exposing inspector-tuned values for block animations, ball movement and
 * speed-up, and block hit feedback; other code reads them through the singleton.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class GameplayConfig : TMonoSingleton<GameplayConfig>
	{
		[SerializeField]
		public float blockAddAnimTime = 0.5f;

		[SerializeField]
		public float blockDownAnimTime = 0.5f;

		[SerializeField]
		public float ballShootOffset = 0.1f;

		[SerializeField]
		public float ballSpeed = 20f;

		[SerializeField]
		public float ballResetTime = 0.3f;

		[SerializeField]
		public float ballForceFinishSpeed = 80f;

		[SerializeField]
		public float speedUpTime = 3f;

		[SerializeField]
		public float speedUpScale = 2f;

		[SerializeField]
		public Vector3 blockHitScale = new Vector3(0.83f, 0.83f, 0.83f);

		[SerializeField]
		public int blockHitStayFrame = 4;
	}
}
