/*
 * Implements a horizontal line-clear block. Each ball hit removes one point from every damageable
 * block in its row, plays an effect and a sound, and leaves its own count unchanged.
 */
using UnityEngine;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class ClearLineBlock :
        Block
    {
		protected override bool CheckNeedBindText()
		{
			return false;
		}
		protected override void OnBallHit(Ball ball)
		{
			CreateEffect();
			// The row comes from the last placed index, so the block must have been synced into
			// the grid first.
			ReduceTotalRow(m_CurrentIndex.y);
            TMonoSingleton<AudioMgr>.S.PlaySound("lighting");

        }
		public override void OnReset2Cache()
		{
			base.OnReset2Cache();		
		}
		private void CreateEffect()
		{
			TMonoSingleton<EffectControl>.S.PlayLineClearEffect(transform.position, true);
		}

		private void ReduceTotalRow(int y)
		{
			TMonoSingleton<LevelControl>.S.blockControl.ReduceTotalRow(y);
		}
    }

}
