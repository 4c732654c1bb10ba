/*
 * Plays the Home screen's shop, gift, daily sign, wheel and level-unlock flows end to end through
 * GameRunner. Each test starts a fresh game and clicks buttons found by their private field names.
 * It then checks diamond and item counts, which panels are open, and what private UI fields
 * display. The assertions rely on a starting balance of 50 diamonds and on billing never
 * completing a priced purchase, so priced rows grant nothing. Small helpers read the shop's pages
 * and toggle bars, the floating message, the gift countdown and the wheel slot that sits at the
 * top.
 */
using System;
using System.Linq;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SydaTia.Tests
{
    /// <summary>
    /// Home jobs 6, 7, 8, 14 and 16: the shop and its three pages, the free gift, the daily sign,
    /// the lucky wheel and unlocking a level, played from the Home screen.
    /// </summary>
    public class HomeShopTests
    {
        private static int Diamonds
        {
            get { return PlayerInfoMgr.GetDiamondCount(); }
        }

        private static int Items(int id)
        {
            return DataClassHandler<PlayerInfo>.data.GetItemCount(id);
        }

        private static HomePanel Home(GameRunner game)
        {
            return game.Panel<HomePanel>(UIID.HomePanel);
        }

        private static GameObject[] Pages(ShopPanel shop)
        {
            return GameRunner.Field<GameObject[]>(shop, "m_Pages");
        }

        private static T[] Cells<T>(ShopPanel shop, ShopPanel.ShopMode mode) where T : Component
        {
            // Indexes m_Pages by the ShopMode value cast to int, so the enum order must match the
            // order of the pages and of m_ToggleButtons. GetComponentsInChildren skips inactive
            // objects by default, so cells are only counted while their page is shown.
            return Pages(shop)[(int)mode].GetComponentsInChildren<T>();
        }

        private static void AssertShownPage(ShopPanel shop, ShopPanel.ShopMode mode)
        {
            GameObject[] pages = Pages(shop);
            ToggleButton[] toggles = GameRunner.Field<ToggleButton[]>(shop, "m_ToggleButtons");
            // Exactly one page and one toggle bar may be active, both at the index of mode; any
            // other page left visible fails the check.
            for (int i = 0; i < pages.Length; ++i)
            {
                Assert.Equal(i == (int)mode, pages[i].activeSelf);
                Assert.Equal(i == (int)mode, GameRunner.Field<Image>(toggles[i], "m_Bar_Choosed").gameObject.activeSelf);
            }
        }

        private static string FloatMessage(GameRunner game)
        {
            FloatMessagePanel panel = UIMgr.S.FindPanel(EngineUI.FloatMessagePanel) as FloatMessagePanel;
            // Gives null when no floating message panel is open, so an expected-text assert
            // reports a mismatch instead of throwing.
            return panel == null ? null : GameRunner.Field<Text>(panel, "m_MessageLabel").text;
        }

        [Fact]
        public void Shop_OpensOnTheAskedPage_SwitchesPages_AndCloses()
        {
            using (var game = new GameRunner())
            {
                // The ball shop button must open on the BALL page with one cell per ball row. The
                // PACKAGE toggle must show one cell per shop row, the plain shop button must open
                // the DIAMOND page, and both Close and Back must remove the panel.
                game.Click(Home(game), "m_BallShopButton");
                ShopPanel shop = game.Panel<ShopPanel>(UIID.ShopPanel);
                AssertShownPage(shop, ShopPanel.ShopMode.BALL);
                Assert.Equal(TDBallTable.count, Cells<BallShopCell>(shop, ShopPanel.ShopMode.BALL).Length);

                ToggleButton[] toggles = GameRunner.Field<ToggleButton[]>(shop, "m_ToggleButtons");
                game.Click(toggles[(int)ShopPanel.ShopMode.PACKAGE].ToggleBtn);
                AssertShownPage(shop, ShopPanel.ShopMode.PACKAGE);
                Assert.Equal(TDShopTable.count, Cells<PackageShopCell>(shop, ShopPanel.ShopMode.PACKAGE).Length);

                game.Click(shop, "m_CloseButton");
                Assert.Null(game.Panel<ShopPanel>(UIID.ShopPanel));

                game.Click(Home(game), "m_ShopButton");
                AssertShownPage(game.Panel<ShopPanel>(UIID.ShopPanel), ShopPanel.ShopMode.DIAMOND);
                game.Back();
                Assert.Null(game.Panel<ShopPanel>(UIID.ShopPanel));
            }
        }

        [Fact]
        public void BallShop_BuysWithEnoughDiamonds_RefusesTooFew_SelectsForTheNextLevel_ShopPausesALevel()
        {
            using (var game = new GameRunner())
            {
                game.Click(Home(game), "m_BallShopButton");
                ShopPanel shop = game.Panel<ShopPanel>(UIID.ShopPanel);
                TDBall ball = TDBallTable.dataList[1];
                // Kept as a lambda so each check fetches the second ball cell anew rather than
                // holding a reference from before the purchase.
                Func<BallShopCell> cell = () => Cells<BallShopCell>(shop, ShopPanel.ShopMode.BALL)[1];
                Assert.Equal(ball.price.ToString(), GameRunner.Field<Text>(cell(), "m_PriceLabel").text);

                // One diamond short: refused with a message; the exact price buys it.
                PlayerInfoMgr.AddDiamondCount(ball.price - 51);
                // With the starting 50, adding price - 51 leaves price - 1; a price of 200 would
                // mean adding 149 and holding 199. The refusal must change neither the balance nor
                // the ball's item count.
                game.Click(cell(), "m_ActionButton");
                Assert.Equal(TDLanguageTable.Get("UI_DIAMOND_UNENOUGH"), FloatMessage(game));
                Assert.Equal(ball.price - 1, Diamonds);
                Assert.Equal(0, Items(ball.id));

                PlayerInfoMgr.AddDiamondCount(1);
                game.Click(cell(), "m_ActionButton");
                // Paying the exact price leaves 0 diamonds and one of the ball item, and hides the
                // price label. The first row's ball stays selected until the cell is clicked
                // again.
                Assert.Equal(TDLanguageTable.Get("UI_BUY_BALL_TIPS"), FloatMessage(game));
                Assert.Equal(0, Diamonds);
                Assert.Equal(1, Items(ball.id));
                Assert.False(GameRunner.Field<Text>(cell(), "m_PriceLabel").enabled);
                Assert.Equal(TDBallTable.dataList[0].id, DataClassHandler<PlayerInfo>.data.GetBallID());

                // Owned: a click selects it.
                game.Click(cell(), "m_ActionButton");
                Assert.Equal(ball.id, DataClassHandler<PlayerInfo>.data.GetBallID());
                Assert.True(GameRunner.Field<Text>(cell(), "m_StateLabel").enabled);
                // Selecting the ball shows the state label on its cell and hides it on the first
                // ball's cell.
                Assert.False(GameRunner.Field<Text>(Cells<BallShopCell>(shop, ShopPanel.ShopMode.BALL)[0], "m_StateLabel").enabled);

                game.Click(shop, "m_CloseButton");
                // The selection must survive the restart: once LevelControl reports the level
                // running within the 3f limit given to RunUntil, the level's ball id must be the
                // bought one.
                game.Restart();
                game.Click(Home(game), "m_EndlessButton");
                game.RunUntil(() => TMonoSingleton<LevelControl>.S.isLevelRunning, 3f);
                Assert.Equal(ball.id, TMonoSingleton<LevelControl>.S.levelInfo.ballInfo.ballID);

                // No diamonds left: a boost opens the shop, which pauses the level until it closes.
                game.Click(UnityEngine.Object.FindObjectOfType<BoostButton>(), "m_BoostButton");
                shop = game.Panel<ShopPanel>(UIID.ShopPanel);
                // The pause is observed through Time.timeScale, which must be 0 while the shop is
                // open and 1 after Close.
                Assert.Equal(0f, Time.timeScale);
                game.Click(shop, "m_CloseButton");
                Assert.Equal(1f, Time.timeScale);
            }
        }

        [Fact]
        public void RubyShop_ShowsEveryDiamondRow_TheAdRowGivesItsDiamonds_APricedRowGoesToBilling()
        {
            using (var game = new GameRunner())
            {
                game.Click(Home(game), "m_AddDiamondButton");
                RubyShopCell[] cells = Cells<RubyShopCell>(game.Panel<ShopPanel>(UIID.ShopPanel), ShopPanel.ShopMode.DIAMOND);
                // Only purchase rows with itemID above zero become diamond cells, in table order,
                // so row i pairs with cell i. The recommend marker must be active only for rows in
                // the RECOMMAND state.
                TDPurchase[] rows = TDPurchaseTable.dataList.Where(p => p.itemID > 0).ToArray();
                Assert.Equal(rows.Length, cells.Length);
                for (int i = 0; i < cells.Length; ++i)
                {
                    Assert.Equal("x" + rows[i].itemNum, GameRunner.Field<Text>(cells[i], "m_GoldCount").text);
                    Assert.Equal(rows[i].GetPurchaseState() == PurchaseState.RECOMMAND, GameRunner.Field<Transform>(cells[i], "m_RecommandTransform").gameObject.activeSelf);
                }
                Assert.True(GameRunner.Field<Button>(cells[0], "m_Button").interactable);

                // A priced row goes to billing, which answers unpaid: no diamonds.
                game.Click(cells[1], "m_Button");
                Assert.Equal(50, Diamonds);
                // The first row adds its itemNum straight to the balance, taking 50 to 50 +
                // itemNum.
                game.Click(cells[0], "m_Button");
                Assert.Equal(50 + rows[0].itemNum, Diamonds);
            }
        }

        [Fact]
        public void PackageShop_ShowsItemsCountsAndPrice_BuyingUnpaidGrantsNothing()
        {
            using (var game = new GameRunner())
            {
                game.Click(Home(game), "m_ShopButton");
                ShopPanel shop = game.Panel<ShopPanel>(UIID.ShopPanel);
                game.Click(GameRunner.Field<ToggleButton[]>(shop, "m_ToggleButtons")[(int)ShopPanel.ShopMode.PACKAGE].ToggleBtn);
                PackageShopCell[] cells = Cells<PackageShopCell>(shop, ShopPanel.ShopMode.PACKAGE);

                // A count label must be active only when the row has an item in that position.
                // Shown labels read "x " plus the count, and the matching icon uses the row's icon
                // name. The price reads "$" plus the price of the purchase row that has the shop
                // row's id.
                for (int c = 0; c < cells.Length; ++c)
                {
                    TDShop data = TDShopTable.dataList[c];
                    Text[] counts = GameRunner.Field<Text[]>(cells[c], "m_CountLabels");
                    Image[] icons = GameRunner.Field<Image[]>(cells[c], "m_Icons");
                    for (int i = 0; i < counts.Length; ++i)
                    {
                        Assert.Equal(data.GetItemId(i) > 0, counts[i].gameObject.activeSelf);
                        if (data.GetItemId(i) > 0)
                        {
                            Assert.Equal("x " + data.GetItemCount(i), counts[i].text);
                            Assert.Equal(data.GetIconString(i), icons[i].sprite.name);
                        }
                    }
                    Assert.Equal("$" + TDPurchaseTable.GetData(data.id).price, GameRunner.Field<Text>(cells[c], "m_PriceLabel").text);
                }
                // Checks one data point directly: the third package leaves its third item slot
                // empty, so the test covers at least one hidden label.
                Assert.False(GameRunner.Field<Text[]>(cells[2], "m_CountLabels")[2].gameObject.activeSelf);

                // With billing unpaid, buying leaves 50 diamonds and none of the package's second
                // item.
                game.Click(cells[0], "m_PurchaseButton");
                Assert.Equal(50, Diamonds);
                Assert.Equal(0, Items(TDShopTable.dataList[0].GetItemId(1)));
            }
        }

        private static int LabelSeconds(GiftButton gift)
        {
            // Parses the "minutes:seconds" countdown; "01:58" gives 1 * 60 + 58 = 118. A label
            // without a colon throws on parts[1].
            string[] parts = GameRunner.Field<Text>(gift, "m_TimeLabel").text.Split(':');
            return int.Parse(parts[0]) * 60 + int.Parse(parts[1]);
        }

        [Fact]
        public void Gift_GivenNow_NotAgainBefore120Seconds()
        {
            using (var game = new GameRunner())
            {
                // Helper.timeOffsetSeconds is static, so the finally block resets it even when an
                // assert fails; otherwise later tests would run with a shifted clock.
                try
                {
                    GiftButton gift = UnityEngine.Object.FindObjectOfType<GiftButton>();
                    Assert.NotNull(gift);
                    game.Click(gift, "m_Button");
                    Assert.NotNull(game.Panel<GiftCongratsPanel>(UIID.GiftCongratsPanel));
                    // The congrats panel must close by itself within 1.1 seconds, and the
                    // countdown must read 118 to 120, allowing for the time already passed.
                    game.Seconds(1.1f);
                    Assert.Null(game.Panel<GiftCongratsPanel>(UIID.GiftCongratsPanel));
                    Assert.InRange(LabelSeconds(gift), 118, 120);

                    // Moving the clock 115 seconds ahead leaves about 5 of the 120 seconds, so the
                    // click gives nothing and the label reads 3 to 5 after 0.7 seconds. At 121 the
                    // wait is over and the click gives the gift again.
                    Helper.timeOffsetSeconds = 115;
                    game.Click(gift, "m_Button");
                    Assert.Null(game.Panel<GiftCongratsPanel>(UIID.GiftCongratsPanel));
                    game.Seconds(0.7f);
                    Assert.InRange(LabelSeconds(gift), 3, 5);

                    Helper.timeOffsetSeconds = 121;
                    game.Click(gift, "m_Button");
                    Assert.NotNull(game.Panel<GiftCongratsPanel>(UIID.GiftCongratsPanel));
                }
                finally
                {
                    Helper.timeOffsetSeconds = 0;
                }
            }
        }

        private static SignPanelCell[] SignCells(SignPanel panel)
        {
            return GameRunner.Field<SignPanelCell[]>(panel, "m_SignDays");
        }

        [Fact]
        public void Sign_OpensFromHomeOnASignableDay_GetGivesTheDaysRewardOnce()
        {
            using (var game = new GameRunner())
            {
                // A fresh run opens the sign panel on its own with no day got. Get adds day 0's
                // reward and closes the panel, and after a restart the panel stays closed with the
                // count unchanged, so the day pays once.
                SignPanel panel = game.Panel<SignPanel>(UIID.SignPanel);
                Assert.NotNull(panel);
                TDSign day = TDSignTable.GetData(0);
                Assert.Equal(day.rewardNum.ToString(), GameRunner.Field<Text>(SignCells(panel)[0], "m_RewardNumLabel").text);
                Assert.All(SignCells(panel), c => Assert.False(c.HasGot));

                int before = Items(day.rewardItem);
                game.Click(panel, "m_GetButton");
                Assert.Null(game.Panel<SignPanel>(UIID.SignPanel));
                Assert.Equal(before + day.rewardNum, Items(day.rewardItem));

                game.Restart();
                Assert.Null(game.Panel<SignPanel>(UIID.SignPanel));
                Assert.Equal(before + day.rewardNum, Items(day.rewardItem));
            }
        }

        [Fact]
        public void Sign_LaterDayOfTheWeek_CellAndRewardReadTheSameRow_DoubleGivesTwice()
        {
            using (var game = new GameRunner())
            {
                // A last sign index of 2 dated yesterday makes today the next day: cells 0 to 2
                // show as got and cell 3 shows row 3's reward. Double must add twice that reward
                // and close the panel.
                PlayerPrefs.SetInt(WeekSignState.KEY_LAST_SIGN_INDEX, 2);
                PlayerPrefs.SetString(WeekSignState.KEY_LAST_SIGN_DATE, DateTime.Now.Date.AddDays(-1).ToString("yyyy-MM-dd"));
                game.Restart();

                SignPanel panel = game.Panel<SignPanel>(UIID.SignPanel);
                SignPanelCell[] cells = SignCells(panel);
                Assert.Equal(new[] { true, true, true, false, false, false, false }, cells.Select(c => c.HasGot).ToArray());
                TDSign day = TDSignTable.GetData(3);
                Assert.Equal(day.rewardNum.ToString(), GameRunner.Field<Text>(cells[3], "m_RewardNumLabel").text);

                int before = Items(day.rewardItem);
                game.Click(panel, "m_DoubleButton");
                Assert.Equal(before + 2 * day.rewardNum, Items(day.rewardItem));
                Assert.Null(game.Panel<SignPanel>(UIID.SignPanel));
            }
        }

        private static int SlotAtTop(Wheel wheel)
        {
            // Finds the slot under the pointer by adding the background's z rotation to each
            // reward's local z rotation. C#'s % keeps the sign, so the double modulo maps -30 to
            // 330 and 390 to 30 before the 0.5 degree test around 0; it returns -1 if no slot is
            // that close.
            float bg = GameRunner.Field<Image>(wheel, "m_WheelBg").transform.rotation.eulerAngles.z;
            WheelReward[] rewards = GameRunner.Field<WheelReward[]>(wheel, "m_Rewards");
            for (int i = 0; i < rewards.Length; ++i)
            {
                float angle = ((bg + rewards[i].transform.localRotation.eulerAngles.z) % 360f + 360f) % 360f;
                if (angle < 0.5f || angle > 359.5f)
                {
                    return i;
                }
            }
            return -1;
        }

        [Fact]
        public void Wheel_SpinGivesTheSlotItStopsAt_DoubleSpinsAgain()
        {
            using (var game = new GameRunner())
            {
                UIMgr.S.OpenPanel(UIID.WheelPanel);
                game.Frames(1);
                WheelPanel panel = game.Panel<WheelPanel>(UIID.WheelPanel);
                Wheel wheel = GameRunner.Field<Wheel>(panel, "m_Wheel");
                // Reads wheel rows 1 to 8, and Distinct keeps one entry per item id so each item
                // is compared only once.
                int[] itemIds = Enumerable.Range(1, 8).Select(id => TDWheelTable.GetData(id).rewardItem).Distinct().ToArray();

                for (int spin = 0; spin < 2; ++spin)
                {
                    int[] before = itemIds.Select(Items).ToArray();
                    game.Click(panel, spin == 0 ? "m_WheelButton" : "m_DoubleButton");
                    // The close button must stay hidden during the first spin; 5.1 seconds later
                    // the wheel has stopped and close must show again.
                    Assert.True(spin > 0 || !GameRunner.Field<Button>(panel, "m_CloseButton").gameObject.activeSelf);
                    game.Seconds(5.1f);

                    int slot = SlotAtTop(wheel);
                    Assert.True(slot >= 0, "the wheel stopped between two slots");
                    // Slot index i maps to wheel row i + 1, whose count must appear on that slot's
                    // label. Only that row's item may grow, by rewardNum, while every other
                    // tracked item stays the same.
                    TDWheel row = TDWheelTable.GetData(slot + 1);
                    Text label = GameRunner.Field<Text>(GameRunner.Field<WheelReward[]>(wheel, "m_Rewards")[slot], "m_RewardNumText");
                    Assert.Equal(row.rewardNum.ToString(), label.text);
                    for (int i = 0; i < before.Length; ++i)
                    {
                        int id = itemIds[i];
                        Assert.Equal(before[i] + (id == row.rewardItem ? row.rewardNum : 0), Items(id));
                    }
                    Assert.True(GameRunner.Field<Button>(panel, "m_CloseButton").gameObject.activeSelf);
                }
                game.Click(panel, "m_CloseButton");
                Assert.Null(game.Panel<WheelPanel>(UIID.WheelPanel));
            }
        }

        [Fact]
        public void UnlockLevel_ALockedLevelOpensIt_TooFewDiamondsOpenTheShop_AnAdOr100DiamondsUnlockAndRedrawTheList()
        {
            using (var game = new GameRunner())
            {
                // Level maxLevel + 1 is the first locked one, and its panel asks for 100 diamonds.
                // With only the starting 50, Buy opens the DIAMOND page and changes neither the
                // balance nor maxLevel.
                int maxLevel = GameMgr.S.databaseModule.maxLevel.value;
                game.Click(LevelDriver.LevelButton(game, maxLevel + 1));
                UnLockLevelPanel panel = game.Panel<UnLockLevelPanel>(UIID.UnLockLevelPanel);
                Assert.Equal("100", GameRunner.Field<Text>(panel, "m_DiamondText").text);

                game.Click(panel, "m_BuyButton");
                ShopPanel shop = game.Panel<ShopPanel>(UIID.ShopPanel);
                AssertShownPage(shop, ShopPanel.ShopMode.DIAMOND);
                Assert.Equal(50, Diamonds);
                Assert.Equal(maxLevel, GameMgr.S.databaseModule.maxLevel.value);
                game.Click(shop, "m_CloseButton");

                // The free button unlocks without diamonds: it raises maxLevel by one, closes the
                // panel and redraws that level's cell as unlocked.
                game.Click(panel, "m_FreeButton");
                Assert.Equal(maxLevel + 1, GameMgr.S.databaseModule.maxLevel.value);
                Assert.Null(game.Panel<UnLockLevelPanel>(UIID.UnLockLevelPanel));
                Assert.False(LevelDriver.LevelButton(game, maxLevel + 1).GetComponent<LevelCell>().IsLocked);

                game.Click(LevelDriver.LevelButton(game, maxLevel + 2));
                // 50 plus the starting 50 makes exactly 100, so Buy on the next level leaves 0 and
                // unlocks it; starting that level then sets currentLevelID to it.
                PlayerInfoMgr.AddDiamondCount(50);
                game.Click(game.Panel<UnLockLevelPanel>(UIID.UnLockLevelPanel), "m_BuyButton");
                Assert.Equal(0, Diamonds);
                Assert.Equal(maxLevel + 2, GameMgr.S.databaseModule.maxLevel.value);
                Assert.Null(game.Panel<UnLockLevelPanel>(UIID.UnLockLevelPanel));
                LevelDriver.StartLevel(game, maxLevel + 2);
                Assert.Equal(maxLevel + 2, LevelDriver.level.currentLevelID);
            }
        }
    }
}
