namespace SydaTia.Game
{
    /// <summary>
    /// Every value is set explicitly, so inserting an entry shifts nothing; give new events the
    /// next free number.
    /// </summary>
    public enum EventID
    {
        /// <summary>
        /// NONE = 0 is what an unassigned EventID holds by default.
        /// </summary>
        NONE = 0,
        OnHighScoreChange = 1,              //最高得分发生改变
        OnMaxLevelChange = 2,               //通关最高关卡数量
        OnLanguageTableSwitchFinish = 3,  //语言切换
        OnLevelInit = 4,                    //关卡初始化
        OnLevelStart = 5,                   //关卡开始
        OnLevelPause = 6,                   //关卡暂停
        OnLevelDying = 7,                   //关卡开始死亡
        OnLevelRevive = 8,                  //关卡复活
        OnLevelOver = 9,                    //关卡结束
        OnLevelClean = 10,                  //关卡清理
        OnThemeChange = 11,                 //关卡背景切换
        OnLevelScoreUpdate = 12,            //关卡分数更新
        OnLevelInnerStateChange = 13,       //关卡内部状态
        OnSimulationBegin = 14,             //模拟移动开始
        OnSimulationEnd = 15,               //模拟移动结束
        OnSimulationSpeedChange = 16,       //模拟移动速度改变
        OnGenerateNewBlock = 17,            //生成方块
        OnBlockMoveDown = 18,               //方块向下移动
        OnGameOver = 19,                    //游戏结束
        OnSelectBallUpdate = 20,            //选择的球皮肤
        OnBuyBallEvent = 21,                //购买球皮肤
        OnShopPanelOpen = 22,               //打开商城页面成功
        OnShopPanelClose = 23,              //关闭商城页面成功
        PasueGame = 24,                     //暂停游戏
        ResumeGame = 25,                    //继续游戏
        OnGiftStateChange = 26,             //领取礼物状态改变
        OnDayModeUpdate = 27,               //白天与黑夜模式事件
        OnDiamondCountUpdate = 28,          //钻石数量改变
        OnUseFlash = 29,                    //使用闪现
        OnHomeLevelRefesh = 30,             //刷新首页关卡列表
        OnChangeBgColor = 31,               //更改背景颜色
    }

}
