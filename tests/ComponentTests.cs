/*
 * Checks single game components, each test inside either a bare Scene, which only resets the
 * shared world, or a GameRunner that starts the whole game to its home panel. Objects are mostly
 * built inactive, their private fields filled by reflection through GameRunner.SetField, then
 * activated, so components start with the values a prefab would give. Time moves only when a test
 * asks: each Engine.RunFrame advances one 1/60 s frame, so frame counts turn directly into
 * seconds. Every test disposes its Scene or runner, which quits the engine and resets static state
 * before the next one.
 */
using System;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SydaTia.Tests.LevelDriver;
using Object = UnityEngine.Object;

namespace SydaTia.Tests
{
    /// <summary>
    /// The components that prefabs carry, each in the prefab that holds it or in an object built as a prefab would
    /// hold it (inactive while its serialized fields are set, then activated).
    /// </summary>
    public class ComponentTests
    {
        /// <summary>A scene with no game in it, for the components that need none.</summary>
        private sealed class Scene : IDisposable
        {
            /// <summary>
            /// Resets first, so singletons, static caches and engine objects left by an earlier
            /// test cannot reach this one; no save folder or GameMgr is made.
            /// </summary>
            public Scene()
            {
                GameRunner.ResetWorld();
            }

            /// <summary>
            /// Each frame is GameRunner.FRAME long, so 30 frames are 0.5 s of game time; a count of
            /// zero or less runs nothing.
            /// </summary>
            public void Frames(int count)
            {
                for (int i = 0; i < count; ++i)
                {
                    Engine.RunFrame(GameRunner.FRAME);
                }
            }

            public void Dispose()
            {
                // Quits before resetting, the same order GameRunner.Dispose uses.
                Engine.Quit();
                GameRunner.ResetWorld();
            }
        }

        /// <summary>
        /// The child keeps a default local transform; under an inactive parent it stays inactive in
        /// the hierarchy until the parent is activated.
        /// </summary>
        private static T Add<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Deactivated at once so that, as in Unity, components added later do not run Awake or
        /// OnEnable until SetActive(true), after their fields are set.
        /// </summary>
        private static GameObject Inactive(string name)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go;
        }


        [Fact]
        public void PixelArtMakesABlockyCopyOfAReadableTexture()
        {
            using (new Scene())
            {
                // Every pixel gets its own colour (red x/5, green y/4), so a copy taken from the
                // wrong pixel shows up.
                Texture2D source = new Texture2D(5, 4, TextureFormat.ARGB32, false);
                for (int x = 0; x < 5; ++x)
                {
                    for (int y = 0; y < 4; ++y)
                    {
                        source.SetPixel(x, y, new Color(x / 5f, y / 4f, 0.5f, 1f));
                    }
                }
                source.Apply();
                GameObject go = Inactive("PixelArt");
                RawImage from = Add<RawImage>(go, "Source");
                from.texture = source;
                RawImage to = Add<RawImage>(go, "Target");
                PixelArt art = go.AddComponent<PixelArt>();
                GameRunner.SetField(art, "m_SourceImage", from);
                GameRunner.SetField(art, "m_TargetImage", to);
                GameRunner.SetField(art, "m_FilterSize", 2);
                // No frame runs after activation, so the copy must already exist once the object
                // turns active.
                go.SetActive(true);

                // IsType also fails on a null texture; NotSame shows the target got a new texture
                // rather than the source itself.
                Texture2D copy = Assert.IsType<Texture2D>(to.texture);
                Assert.NotSame(source, copy);
                Assert.Equal(new[] { 5, 4 }, new[] { copy.width, copy.height });
                // Each checked pixel equals the even-coordinate corner of its 2x2 block: (3, 1)
                // takes (2, 0), (1, 3) takes (0, 2). Only columns 0 to 3 are checked.
                for (int x = 0; x < 4; ++x)
                {
                    for (int y = 0; y < 4; ++y)
                    {
                        Assert.Equal(source.GetPixel(x - x % 2, y - y % 2), copy.GetPixel(x, y));
                    }
                }
            }
        }

        [Fact]
        public void AnimSpriteCyclesItsSprites()
        {
            using (Scene scene = new Scene())
            {
                Sprite[] sprites = { Resources.Load<Sprite>("anim_0"), Resources.Load<Sprite>("anim_1"), Resources.Load<Sprite>("anim_2") };
                GameObject go = Inactive("AnimSprite");
                Image image = go.AddComponent<Image>();
                AnimSprite anim = go.AddComponent<AnimSprite>();
                GameRunner.SetField(anim, "m_Sprites", sprites);
                go.SetActive(true);

                // At 24 frames (0.4 s) the sprite is still empty; at 30 (0.5 s) it is the second
                // one, then one step per 30 frames, wrapping to the first at 90 frames (1.5 s).
                scene.Frames(24);
                Assert.Null(image.sprite);
                scene.Frames(6);
                Assert.Same(sprites[1], image.sprite);
                scene.Frames(30);
                Assert.Same(sprites[2], image.sprite);
                scene.Frames(30);
                Assert.Same(sprites[0], image.sprite);
            }
        }

        [Fact]
        public void EffectsFollowTheirTargetAndGoBackToThePoolAfterTheirDelay()
        {
            using (GameRunner game = new GameRunner())
            {
                // BoomEffect (AutoRecycleGameObject, 1 s), played as a broken block plays it.
                EffectControl.S.PlayBlockEffect(new Vector3(1, 2, 0), Color.white);
                GameObject boom = null;
                // Only an active BoomEffect counts; inactive pooled copies share the name, and the
                // last active match wins.
                foreach (Transform child in EffectControl.S.effectRoot.GetComponentsInChildren<Transform>())
                {
                    if (child.name == "BoomEffect" && child.gameObject.activeSelf)
                    {
                        boom = child.gameObject;
                    }
                }
                Assert.NotNull(boom);
                // Seconds rounds up to whole frames, so about 54 frames and then about 12 more
                // fall either side of the 1 s delay.
                game.Seconds(0.9f);
                Assert.True(boom.activeSelf);
                game.Seconds(0.2f);
                Assert.False(boom.activeSelf);
                // Getting the same object back from Allocate shows it returned to its pool.
                Assert.Same(boom, GameObjectPoolMgr.S.Allocate("BoomEffect"));

                // SkillEffect: follows its target with its offset, back to its pool after 0.5 s.
                GameObject template = Inactive("SkillEffect");
                SkillEffect prefab = template.AddComponent<SkillEffect>();
                GameRunner.SetField(prefab, "m_Offset", new Vector3(0, 1, 0));
                GameRunner.SetField(prefab, "m_DelayTime", 0.5f);
                GameObjectPoolMgr.S.AddPool("SkillEffect", template, 5, 0);
                SkillEffect effect = GameObjectPoolMgr.S.Allocate("SkillEffect").GetComponent<SkillEffect>();
                Transform target = new GameObject("Target").transform;
                target.position = new Vector3(2, 3, 0);
                // Setting target moves the effect at once, with no frame: (2, 3) plus offset (0,
                // 1) is (2, 4).
                effect.target = target;
                Assert.Equal(new Vector3(2, 4, 0), effect.transform.position);
                target.position = new Vector3(-1, 0, 0);
                // One frame later it has followed: (-1, 0) plus (0, 1) is (-1, 1).
                game.Frames(1);
                Assert.Equal(new Vector3(-1, 1, 0), effect.transform.position);
                // 0.55 s is past the 0.5 s delay: the effect is inactive, its target cleared, and
                // Allocate hands it out again.
                game.Seconds(0.55f);
                Assert.False(effect.gameObject.activeSelf);
                Assert.Null(effect.target);
                Assert.Same(effect.gameObject, GameObjectPoolMgr.S.Allocate("SkillEffect"));
            }
        }

        [Fact]
        public void TargetSeekerFliesToItsTargetThenCallsBackAndGoesBackToThePool()
        {
            using (Scene scene = new Scene())
            {
                GameObject template = Inactive("TargetSeeker");
                TargetSeeker prefab = template.AddComponent<TargetSeeker>();
                GameRunner.SetField(prefab, "m_SpriteRenderer", template.AddComponent<SpriteRenderer>());
                GameObjectPoolMgr.S.AddPool("TargetSeeker", template, 5, 0);
                TargetSeeker seeker = GameObjectPoolMgr.S.Allocate("TargetSeeker").GetComponent<TargetSeeker>();
                seeker.transform.position = Vector3.zero;
                Transform target = new GameObject("Target").transform;
                target.position = new Vector3(3, 4, 0);
                int hits = 0;
                // The flight from (0, 0) to (3, 4) is a 5-unit line; the callback only counts
                // hits.
                seeker.Seek(target, () => ++hits);

                // After 15 frames (0.25 s) the seeker is halfway, at (1.5, 2), and faces the
                // target: atan2(4, 3) is about 53.13 degrees.
                scene.Frames(15);
                Assert.Equal(1.5, seeker.transform.position.x, 3);
                Assert.Equal(2.0, seeker.transform.position.y, 3);
                Assert.Equal(53.13, seeker.transform.rotation.eulerAngles.z, 2);
                Assert.Equal(0, hits);
                // By 35 frames in all it has arrived: one callback, and the seeker is inactive.
                scene.Frames(20);
                Assert.Equal(1, hits);
                Assert.False(seeker.gameObject.activeSelf);

                // A target gone before the hit: back to the pool with no call.
                Assert.Same(seeker, GameObjectPoolMgr.S.Allocate("TargetSeeker").GetComponent<TargetSeeker>());
                // The same target is sought again, then destroyed; Unity delays destruction to the
                // end of the frame, so one frame runs before the checks.
                seeker.Seek(target, () => ++hits);
                Object.Destroy(target.gameObject);
                scene.Frames(1);
                Assert.False(seeker.gameObject.activeSelf);
                Assert.Equal(1, hits);
            }
        }

        [Fact]
        public void RedPointIsShownAsItsCheckerSaysOnItsEvents()
        {
            using (new Scene())
            {
                GameObject go = new GameObject("RedPoint");
                Image image = go.AddComponent<Image>();
                RedPoint point = go.AddComponent<RedPoint>();
                bool show = true;
                // The checker is read at start: show is true, so the image is enabled before any
                // event.
                point.StartChecker(EventID.OnGiftStateChange, EventID.OnDiamondCountUpdate, () => show);
                Assert.True(image.enabled);

                show = false;
                // Each of its two events re-reads the checker: false hides the image, true shows
                // it again.
                EventSystem.S.Send(EventID.OnGiftStateChange);
                Assert.False(image.enabled);
                show = true;
                EventSystem.S.Send(EventID.OnDiamondCountUpdate);
                Assert.True(image.enabled);
                show = false;
                // OnDayModeUpdate is not one of its events, so show = false goes unread and the
                // image stays enabled.
                EventSystem.S.Send(EventID.OnDayModeUpdate);
                Assert.True(image.enabled);
            }
        }

        [Fact]
        public void CenterColorTakesTheHomeColourThenTheLevelsColour()
        {
            using (GameRunner game = new GameRunner())
            {
                CenterColor background = Object.FindObjectOfType<CenterColor>();
                SpriteRenderer center = GameRunner.Field<SpriteRenderer>(background, "m_CenterRenderer");
                SpriteRenderer top = GameRunner.Field<SpriteRenderer>(background, "m_TopRenderer");
                SpriteRenderer bottom = GameRunner.Field<SpriteRenderer>(background, "m_BottomRenerer");
                // At home the centre and top hold fixed dark colours, close but not equal (0.122
                // against 0.1215 in red).
                Assert.Equal(new Color(0.122f, 0.141f, 0.149f, 1f), center.color);
                Assert.Equal(new Color(0.1215f, 0.1411f, 0.149f, 1f), top.color);

                StartLevel(game, 1);
                // The NotEqual check proves the level colour differs from the home one, so the
                // first check cannot pass by the home colour staying.
                Assert.Equal(ColorControl.S.GetBgColor(LevelControl.S.ColorIndex), center.color);
                Assert.NotEqual(new Color(0.122f, 0.141f, 0.149f, 1f), center.color);
                Assert.Equal(new Color(0, 0, 0, 0.5f), top.color);
                Assert.Equal(new Color(0, 0, 0, 0.5f), bottom.color);
            }
        }

        [Fact]
        public void NightModeHandlersLoadTheNightOrDayResourceOnDayModeUpdate()
        {
            using (GameRunner game = new GameRunner())
            {
                // Each handler sits beside its view on a child of one inactive parent, so none
                // starts before its fields are set.
                GameObject go = Inactive("NightModeViews");
                Image image = Add<Image>(go, "Image");
                RawImage rawImage = Add<RawImage>(go, "RawImage");
                SpriteRenderer renderer = Add<SpriteRenderer>(go, "Sprite");
                // A non-default size, checked after each switch to show the loaded sprite does not
                // reset it.
                renderer.size = new Vector2(3, 2);
                NightModeImageHandler imageHandler = image.gameObject.AddComponent<NightModeImageHandler>();
                GameRunner.SetField(imageHandler, "m_Image", image);
                NightModeRawImageHandler rawImageHandler = rawImage.gameObject.AddComponent<NightModeRawImageHandler>();
                GameRunner.SetField(rawImageHandler, "m_Image", rawImage);
                NightModeSpriteRenderHandler rendererHandler = renderer.gameObject.AddComponent<NightModeSpriteRenderHandler>();
                GameRunner.SetField(rendererHandler, "m_Renderer", renderer);
                foreach (NightModeRenderHandler handler in new NightModeRenderHandler[] { imageHandler, rawImageHandler, rendererHandler })
                {
                    GameRunner.SetField(handler, "m_NightModeRes", "home_bg_night");
                    GameRunner.SetField(handler, "m_DayModeRes", "home_bg_day");
                }
                go.SetActive(true);

                foreach (bool night in new[] { false, true })
                {
                    // No frame runs between this assignment and the checks, so each view must
                    // change during the assignment itself.
                    GameMgr.S.databaseModule.isNightMode = night;
                    string expected = night ? "home_bg_night" : "home_bg_day";
                    Assert.Equal(expected, image.sprite.name);
                    Assert.Equal(expected, rawImage.texture.name);
                    Assert.Equal(expected, renderer.sprite.name);
                    Assert.Equal(new Vector2(3, 2), renderer.size);
                    Assert.Equal(SpriteTileMode.Adaptive, renderer.tileMode);
                }
            }
        }

        [Fact]
        public void ReflectBlockTurnsWhileTheLevelRuns()
        {
            using (GameRunner game = new GameRunner())
            {
                StartLevel(game, 1);
                BlockInfo info = LevelControl.S.blockControl.blockInfoHandler.blockInfoList.Find(b => b.GetBlockType() == BlockType.REFLECT);
                Transform block = Assert.IsType<ReflectBlock>(info.GetBindBlock()).transform;
                float start = block.localRotation.eulerAngles.z;
                game.Frames(30);
                // 30 frames turn the block by -50 degrees; adding 360 and taking the remainder
                // matches eulerAngles' 0 to 360 range: a start of 20 expects 330.
                Assert.Equal((start - 50f + 360f) % 360f, block.localRotation.eulerAngles.z, 2);
            }
        }

        [Fact]
        public void UtilityMgrAndGameOverVibrateTheDevice()
        {
            using (GameRunner game = new GameRunner())
            {
                UtilityMgr.S.Vibrate();
                Assert.Equal(1, Device.vibrateCount);

                game.Click(game.Panel<HomePanel>(UIID.HomePanel), "m_EndlessButton");
                WaitAiming(game);
                // At most 20 rounds, each waiting until aiming resumes or the revive panel opens;
                // if the game never ends, the check after the loop fails.
                for (int round = 0; round < 20 && game.Panel<RevivePanel>(UIID.RevivePanel) == null; ++round)
                {
                    Shoot(game);
                    game.Click(game.Panel<GamePanel>(UIID.GamePanel), "m_FinishSimulationButton");
                    game.RunUntil(() => LevelControl.S.levelInnerStateID == LevelControl.LevelInnerStateID.Controlling
                        || game.Panel<RevivePanel>(UIID.RevivePanel) != null);
                }
                Assert.NotNull(game.Panel<RevivePanel>(UIID.RevivePanel));
                // Game over vibrated once more, for 2 in all.
                Assert.Equal(2, Device.vibrateCount);
            }
        }
    }
}
