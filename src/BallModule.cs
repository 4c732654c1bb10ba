/*
 * Works out from player data whether a ball is locked, owned or currently selected, and buys or
 * selects balls. Buying proceeds only from the Locked state; it spends diamonds equal to the
 * price, adds one of that ball to the player's items, then raises OnBuyBallEvent.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class BallModule : TSingleton<BallModule>
    {
        #region BallState
        public enum BallState
        {
            Locked,
            UnLock,
            Selected,
        }
        #endregion

        #region GetBallState
        public BallState GetBallState(TDBall data)
        {
            // A price of zero or less means the ball is never locked; a priced ball stays locked
            // until the player holds at least one item with the ball's id.
            if(data.price > 0)
            {
                int count = DataClassHandler<PlayerInfo>.data.GetItemCount(data.id);
                if(count <= 0)
                {
                    return BallState.Locked;
                }
            }

            if(DataClassHandler<PlayerInfo>.data.GetBallID() == data.id)
            {
                return BallState.Selected;
            }
            else
            {
                return BallState.UnLock;
            }
        }
        #endregion

        #region BuyBall
        public void Try2BuyBall(TDBall data, bool tips)
        {
            var state = GetBallState(data);
            if (state != BallState.Locked)
                return;

            int myDiamond = PlayerInfoMgr.GetDiamondCount();
            // Example: 50 diamonds against a price of 80 shows the shortage message when tips is
            // set, and nothing is bought.
            if (myDiamond < data.price)
            {
                if (tips)
                {
                    TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("UI_DIAMOND_UNENOUGH"));
                }
                return;
            }

            // The item is granted before the diamonds are taken, and both happen before the
            // message and event.
            DataClassHandler<PlayerInfo>.data.AddItemCount(data.id, 1);
            PlayerInfoMgr.AddDiamondCount(-data.price);

            if (tips)
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("UI_BUY_BALL_TIPS"));
            }
            TSingleton<EventSystem>.S.Send(EventID.OnBuyBallEvent, data.id);
        }
        #endregion

        #region Try2SelectBall
        public void Try2SelectBall(TDBall data, bool tips)
        {
            // No lock check is made here, so callers decide whether a locked ball may be selected.
            DataClassHandler<PlayerInfo>.data.SetBallID(data.id);
            TSingleton<EventSystem>.S.Send(EventID.OnSelectBallUpdate);
        }
        #endregion
    }
}
