using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The back key (Escape) goes to UIMgr, which hands it to the top panel first.
    /// </summary>
    public class InputModule : AbstractModule
    {
        public override void OnComUpdate(float dt)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Log.i("InputModule: back key");
                TMonoSingleton<UIMgr>.S.OnBackKeyDown();
            }
        }
    }
}
