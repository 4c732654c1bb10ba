using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The scene's root object. At Awake it adds StartProcessModule and runs it; when the last
    /// node has finished it opens the Home screen and starts the achievement tracking and the
    /// guide. Focus, pause and quit of the application are sent as EngineEventID events, so
    /// the save data is flushed when the game loses focus or quits.
    /// </summary>
    public class GameMgr : TMonoSingleton<GameMgr>
    {
        public DatabaseModule databaseModule { get; set; }

        public GiftModule giftModule { get; set; }

        public PlayerInfoMgr playerInfoMgr { get; set; }

        protected override void Awake()
        {
            base.Awake();

            // A new start of the game: nothing is quitting any more.
            MonoSingleton.isApplicationQuit = false;

            Log.i("GameMgr: start process begins");
            StartProcessModule process = AddCom<StartProcessModule>();
            process.StartProcess(OnStartProcessFinish);
        }

        /// <summary>
        /// Adds a T component to GameMgr's object and returns it.
        /// </summary>
        public T AddCom<T>() where T : Component
        {
            // Logged first: adding runs the component's Awake, which may log itself.
            Log.i("GameMgr: AddCom " + typeof(T).Name);
            return gameObject.AddComponent<T>();
        }

        private void OnStartProcessFinish()
        {
            Log.i("GameMgr: start process finished, open HomePanel");
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.HomePanel);

            Log.i("GameMgr: start achievement tracking");
            TSingleton<AchievementModule>.S.StartTrack();

            GuideModule guideModule = GetComponent<GuideModule>();
            if (guideModule != null)
            {
                guideModule.StartGuide();
            }
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            Log.i("GameMgr: application focus " + hasFocus);
            TSingleton<EventSystem>.S.Send(EngineEventID.OnApplicationFocusChange, hasFocus);
        }

        private void OnApplicationPause(bool isPaused)
        {
            Log.i("GameMgr: application pause " + isPaused);
            TSingleton<EventSystem>.S.Send(EngineEventID.OnApplicationPauseChange, isPaused);
        }

        private void OnApplicationQuit()
        {
            Log.i("GameMgr: application quit");
            MonoSingleton.isApplicationQuit = true;
        }
    }
}
