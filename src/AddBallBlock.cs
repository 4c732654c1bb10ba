/*
 * Implements a grid block that, when its hit counter reaches zero, spawns an add-ball pickup at
 * its position instead of scoring. It shows no counter text and ignores percentage damage. When
 * eliminated, it skips the base removal steps and returns straight to the pool.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class AddBallBlock
        : Block
    {
        public override void Eliminate(bool addScore, bool showAnim = true)
        {
            // The base Eliminate is not called, so there is no disappear effect, no score and no
            // removal from the handler list here. The entry is dropped later by
            // CleanInvalidBlockInfo once its count is zero or below.
            AddBallAddProp();
            Recycle2Cache();
        }

		/// <summary>
		/// Left empty so that percentage damage never changes this block's count.
		/// </summary>
		public override void WeakCount(float precent)
		{		
		}
		protected override bool CheckNeedBindText()
		{
			return false;
		}
		protected override void OnBallHit(Ball ball)
		{
			// Hits lower the count through SubBlockCount. Only the hit that makes it exactly zero
			// triggers the pickup.
			int count = m_BlockInfo.SubBlockCount();
			if (count == 0)
			{
				Eliminate(false, true);
			}
		}
		protected void AddBallAddProp()
		{
			// Once the block has been reset to the pool its info is null, so a late call spawns
			// nothing.
			if (m_BlockInfo != null)
			{
				TMonoSingleton<LevelControl>.S.propControl.AddBallAddProp(transform.position);
			}
		}

		public override void OnReset2Cache()
        {
            base.OnReset2Cache();
        }
    }
}
