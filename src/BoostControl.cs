/*
 * Applies in-level boosts paid for with items or diamonds. UseBoost needs the ID in both the item
 * and boost tables, spends one owned item or, with none owned, the item's diamond price, and
 * charges only when the boost took effect. The double boost adds extra balls that
 * OnLevelSimulationFinish removes again, and m_DoubleBoostCount resets on level init and clean.
 */
using Ixberex;

namespace SydaTia.Game
{
	public class BoostControl : LevelComponment
	{
		/// <summary>
		/// Number of extra balls added by the current double boost; while above zero a second
		/// double boost is refused.
		/// </summary>
		protected int m_DoubleBoostCount;

		protected override void OnLevelComponmentInit()
		{
			levelControl.boostControl = this;
		}

		public override void OnLevelInit()
		{
			m_DoubleBoostCount = 0;
		}

		public override void OnLevelClean()
		{
			m_DoubleBoostCount = 0;
		}

		public void OnLevelSimulationFinish()
		{
			if (m_DoubleBoostCount > 0)
			{
				levelControl.ballControl.RemoveBall(m_DoubleBoostCount);
			}
			m_DoubleBoostCount = 0;
		}

		public void UseBoost(int boostID)
		{
			TDItem data = TDItemTable.GetData(boostID);
			if (data == null)
			{
				Log.w("Invalid ItemID:" + boostID);
				return;
			}
			TDBoost boostData = TDBoostTable.GetData(boostID);
			if (boostData == null)
			{
				Log.w("Invalid BoostID:" + boostID);
				return;
			}
			int itemCount = DataClassHandler<PlayerInfo>.data.GetItemCount(boostID);
			// With no owned item, a player short of diamonds is sent to the shop and no boost is
			// used.
			if (itemCount <= 0)
			{
				int diamondCount = PlayerInfoMgr.GetDiamondCount();
				if (diamondCount < data.price)
				{
					TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ShopPanel);
				}
				else if (UseBoostInner(boostData))
				{
					PlayerInfoMgr.AddDiamondCount(-data.price);
				}
			}
			else if (UseBoostInner(boostData))
			{
				DataClassHandler<PlayerInfo>.data.AddItemCount(boostID, -1);
			}
		}

		protected bool UseBoostInner(TDBoost boost)
		{
			// The analytics event is sent before boostFunc is matched, so unknown functions are
			// logged too; any value other than Boom or Double uses nothing and charges nothing.
			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_USE_BOOST, boost.boostFunc);
			if (boost.boostFunc == "Boom")
			{
				return UseBoostBoom();
			}
			if (boost.boostFunc == "Double")
			{
				return UseBoostDoubleBallCount();
			}
			return false;
		}

		protected bool UseBoostDoubleBallCount()
		{
			if (m_DoubleBoostCount > 0)
			{
				return false;
			}
			int ballCount = levelControl.ballControl.ballCount;
			// At least 6 extra balls are added, otherwise as many as the player already has; e.g.
			// 4 balls gives 6 more, 10 balls gives 10 more.
			if (ballCount < 6)
			{
				m_DoubleBoostCount = 6;
			}
			else
			{
				m_DoubleBoostCount = ballCount;
			}
			levelControl.ballControl.AddNewBall(m_DoubleBoostCount);
			return true;
		}

		protected bool UseBoostBoom()
		{
			ShowBoomAnim();
			levelControl.blockView.WeakenBlock(0.5f);
			// If the blast leaves no blocks, an interstitial is shown and its callback opens the
			// level-complete panel whatever the ad result.
			if (!levelControl.blockControl.blockInfoHandler.HasBlocks())
			{
				AdDisplayer.Builder().SetPlacementID(AdDefine.AD_PLACEMENT_MAIN_INTER).SetOnAdShowResultCallback(OnShowAdInner).Show(AdDefine.AD_TAG_LEVELCOMPLETEPANEL);
			}
			return true;
		}

		private void OnShowAdInner(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LevelCompletePanel);
		}

		protected void ShowBoomAnim()
		{
			TMonoSingleton<AudioMgr>.S.PlaySound("boost01");
			TSingleton<EventSystem>.S.Send(EventID.OnUseFlash);
		}
	}
}
