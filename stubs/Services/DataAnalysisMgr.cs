// Stand-in for the analytics SDK front (every event is written to the log; nothing is sent).
namespace Ixberex
{
    /// <summary>
    /// Null labels are left out of the log line; level calls log their arguments as given.
    /// </summary>
    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string eventID, string label = null)
        {
            if (label == null)
            {
                Log.i("[Analytics] Event " + eventID);
            }
            else
            {
                Log.i("[Analytics] Event " + eventID + " label " + label);
            }
        }

        public void LevelBegin(string level)
        {
            Log.i("[Analytics] Level begin " + level);
        }

        public void LevelComplate(string level)
        {
            Log.i("[Analytics] Level complete " + level);
        }

        public void LevelFailed(string level, string reason)
        {
            Log.i("[Analytics] Level failed " + level + " reason " + reason);
        }
    }
}
