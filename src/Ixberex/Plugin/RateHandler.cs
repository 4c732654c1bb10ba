/*
 * Picks how each platform asks the player to rate the app. The base class does nothing and reports
 * no sandbox. Android and the editor show the engine's RatePanel as a top panel through the UIMgr
 * singleton. Android also opens the store page through SocialMgr. iOS forwards the review request
 * and the sandbox check to native functions linked into the app.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Ixberex.Plugin
{
    public class RateHandler
    {
        public RateHandler()
        {
        }
        
        public virtual void RequestReview()
        {
                
        }

        public virtual void OpenRatingPage()
        {
                
        }

        public virtual bool IsInSandbox()
        {
            return false;
        }
    }
    
    public class RateHandler_Android : RateHandler {
        public RateHandler_Android()
        {
        }

        public override void RequestReview()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel( EngineUI.RatePanel, null );
        }

        public override void OpenRatingPage()
        {
            SocialMgr.S.OpenMarketRatePage();
        }
    }

    public class RateHandler_Editor : RateHandler
    {
        public RateHandler_Editor()
        {
        }

        public override void RequestReview()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel( EngineUI.RatePanel, null );
        }

        /// <summary>
        /// The editor has no store page, so the request is only logged.
        /// </summary>
        public override void OpenRatingPage()
        {
            Log.i( "No rating page for editor." );
        }
    }

    public class RateHandler_iOS : RateHandler
    {

        /// <summary>
        /// "__Internal" binds to a symbol linked statically into the iOS player, so this resolves
        /// only in an iOS build.
        /// </summary>
        [DllImport( "__Internal", EntryPoint = "Ixberex_Rate_RequestReview" )]
        private static extern void Ixberex_Rate_RequestReview();

        [DllImport( "__Internal", EntryPoint = "Ixberex_Rate_IsInSandbox" )]
        private static extern bool Ixberex_Rate_IsInSandbox();

        public RateHandler_iOS()
        {
            
        }
        
        public override void RequestReview()
        {
            Ixberex_Rate_RequestReview();
        }

        public override void OpenRatingPage()
        {
        }

        public override bool IsInSandbox()
        {
            return Ixberex_Rate_IsInSandbox();
        }
    }
}
