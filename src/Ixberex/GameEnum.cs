/*
 * Engine-level enumerations for built-in panels, flip direction, alignment, back-key results,
 * build mode and ad loading state.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Ixberex
{
	public enum EngineUI
	{
		/// <summary>
		/// Values start at 100000, far above the game's UIID numbers.
		/// </summary>
		Engine = 100000,
		FloatMessagePanel = 100001,
		LightMessagePanel = 100002,
		MsgBoxPanel = 100003,
		TransitionPanel = 100004,
		HighlightMaskPanel = 100005,
		GuideHandPanel = 100006,
		GuidePanel = 100007,
		MaskPanel = 100008,
		ColorFadeTransition = 100009,
		ExitPanel = 100010,
		RatePanel = 100011
	}

	public enum FlipMode
	{
		RightToLeft = 0,
		LeftToRight = 1,
	}

	public enum Alignment
	{
		Left = 0,
		Mid,
		Right,
		Top,
		Bottom
	}

	public enum BackKeyCodeResult
	{
		NONE = 0,
		BLOCK = 1,
		PROCESS = 2,
		/// <summary>
		/// Its value combines BLOCK and PROCESS as bits: 1 | 2 = 3.
		/// </summary>
		PROCESS_AND_BLOCK = 3
	}

	public enum APP_MODE
	{
		DebugMode = 0,
		TestMode = 1,
		ReleaseMode = 2,
	}


	public enum AdState
	{
		NONE,
		Loading,
		Loaded,
		Showing,
		Failed,
	}
}
