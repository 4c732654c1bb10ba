namespace Ixberex
{
    /// <summary>
    /// Short messages to the player, shown for a moment on top of everything.
    /// </summary>
    public class FloatMessage : TSingleton<FloatMessage>
    {
        public void ShowMsg(string msg)
        {
            Log.i("FloatMessage: " + msg);
            TMonoSingleton<UIMgr>.S.OpenTopPanel(EngineUI.FloatMessagePanel, null, msg);
        }
    }
}
