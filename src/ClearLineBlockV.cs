/*
 * Implements the vertical variant of the line-clear block. It damages its own column by one per
 * hit and uses the vertical effect.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class ClearLineBlockV :
		ClearLineBlock
	{
		protected override void OnBallHit(Ball ball)
		{
			CreateEffect();
			ReduceTotalColumn(m_CurrentIndex.x);
            TMonoSingleton<AudioMgr>.S.PlaySound("lighting");
        }

		/// <summary>
		/// Hides the base class's private helpers with column versions used only by this class's
		/// OnBallHit.
		/// </summary>
		private void CreateEffect()
		{
			TMonoSingleton<EffectControl>.S.PlayLineClearEffect(transform.position, false);
		}
		private void ReduceTotalColumn(int x)
		{
			TMonoSingleton<LevelControl>.S.blockControl.ReduceTotalColumn(x);
		}
	}
}
