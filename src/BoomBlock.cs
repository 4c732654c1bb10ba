/*
 * Implements a bomb block. When eliminated, it damages every block in the 3×3 area around its cell
 * by its own starting count.
 */
using Ixberex;

namespace SydaTia.Game
{
	public class BoomBlock 
		: Block
	{
		public override void OnReset2Cache()
		{
			base.OnReset2Cache();
		}

		public override void Eliminate(bool addScore, bool showAnim = true)
        {			
			//播放动画之后执行当前方法会改变block的内容，所以先保存一份需要的东西			
			int boomSize = m_BlockInfo.GetInitCount();

			TMonoSingleton<LevelControl>.S.blockControl.blockInfoHandler.blockInfoList.Remove(m_BlockInfo);

			for(int i = m_Collider.Length - 1; i >= 0; i--)
			{
				m_Collider[i].enabled = false;
			}

            //当前block消除效果
            if (showAnim)
            {
                ShowDisappearAnim();
            }
            else
            {
                UnBindTextHandler();
                Recycle2Cache();
            }

            if (addScore)
			{
				ShowFlowScore();
				TMonoSingleton<LevelControl>.S.AddScore(0);
			}

            // Neighbouring bombs hit here can reach zero and run this same method, so explosions
            // can chain.
            Boom(1, boomSize);
			ShowBoomEffect();
		}

		void ShowBoomEffect()
		{
		}

		void Boom(int rad, int damage)
		{
			TMonoSingleton<LevelControl>.S.blockControl.ReduceBlocksByRadius(m_CurrentIndex.x, m_CurrentIndex.y, rad, damage);
		}
	}
}
