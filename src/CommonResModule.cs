/*
 * Registers the shared sound names with the resource holder, points default button clicks at one
 * of them, and loads them together.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class CommonResModule : AbstractModule
    {
        protected override void OnComAwake()
        {
            // Runs at awake, queues the shared sounds and blocks until the holder's queued resources have loaded.
            HolderCommondAudio();
            TSingleton<ResHolder>.S.loader.LoadSync();
        }

        void HolderCommondAudio()
        {
            // The default button sound name is both queued and assigned to SoundButton, so buttons
            // play an asset that is already loaded.
            TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON));
            SoundButton.defaultClickSound = TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON);

            TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_CLICK_RIGHT));
            TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_CLICK_WRONG));

            TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_WIN));
            TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_FAILED));

            // These names are fixed literals rather than entries in the const table.
            TSingleton<ResHolder>.S.AddRes("knock");
            TSingleton<ResHolder>.S.AddRes("getscore");

            TSingleton<ResHolder>.S.AddRes("click");
        }
    }
}
