/*
 * Plays the example game end to end: each test builds the scene with Scene.Load, or Scene.InGame
 * to begin inside a game, feeds Scene.Play command strings such as "wait 0.5", "down", "right 2.4"
 * or "submit", then checks the current screen, the sounds MasterAudio reports, the player's
 * sprite, alpha and position, and the screens' texts and colours.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using Example;
using UnityEngine;
using Xunit;
using ScreenType = ScreensManager.ScreenType;

namespace Tests
{
    /// <summary>
    /// Every game job, played through the example's scene from typed commands.
    /// </summary>
    public class GameJobsTests
    {
        /// <summary>
        /// Labels of one screen's items in scene.Items order; the marked item's label begins with
        /// "&gt; ", as the menu tests expect.
        /// </summary>
        private static string[] Texts(GameScene scene, ScreenType type)
        {
            return scene.Items[type].Select(i => i.text.text).ToArray();
        }

        /// <summary>
        /// Name of the default clip of the player's active sprite set, compared with names such as
        /// "iddle", "floating" or "passing".
        /// </summary>
        private static string Sprite(GameScene scene)
        {
            return scene.Player.PlayerSprites.Active().DefaultClip.name;
        }

        [Fact]
        public void StartShowsPreGameThenTheMenuWithTheMusic()
        {
            var scene = Scene.Load();
            // After "wait 1.9" PreGame still shows with no sound; after a further "wait 0.2", 2.1
            // in all, the Menu shows with its music, so the switch falls between those totals.
            Scene.Play("wait 1.9");
            Assert.Equal(ScreenType.PreGame, scene.ScreensManager.CurrentScreenType());
            Assert.Empty(MasterAudio.SoundsPlaying);
            Scene.Play("wait 0.2");
            Assert.Equal(ScreenType.Menu, scene.ScreensManager.CurrentScreenType());
            Assert.Contains("BG_BelteRia", MasterAudio.SoundsPlaying);
        }

        [Fact]
        public void MenuMovesTheMarkerAndRunsTheMarkedItem()
        {
            var scene = Scene.Load();
            Scene.Play("wait 2.5");
            Assert.Equal(new[] {"> New Game", "About"}, Texts(scene, ScreenType.Menu));
            // "down" moves the marker from New Game to About and plays the hover sound; "up"
            // brings it back, and "down" then "submit" opens About.
            Scene.Play("down", "wait 0.1");
            Assert.Equal(new[] {"New Game", "> About"}, Texts(scene, ScreenType.Menu));
            Assert.Contains("fx_menu_optionhover", MasterAudio.SoundsPlaying);
            Scene.Play("up", "wait 0.1");
            Assert.Equal(new[] {"> New Game", "About"}, Texts(scene, ScreenType.Menu));
            Scene.Play("down", "submit");
            Assert.Equal(ScreenType.About, scene.ScreensManager.CurrentScreenType());
            Assert.Contains("fx_menu_optionselect", MasterAudio.SoundsPlaying);
        }

        [Fact]
        public void AboutShowsTheVersionAndBackReturnsToTheMenuAfterTheScreensCooldown()
        {
            var scene = Scene.Load();
            Scene.Play("wait 2.5", "down", "submit", "wait 0.1");
            var version = scene.Screens[ScreenType.About].transform.GetComponentsInChildren<TextMesh>().Last();
            Assert.Equal("v0.0.5", version.text);
            Assert.Equal(new[] {"> Back"}, Texts(scene, ScreenType.About));
            // A submit right on arrival is ignored by the screens cooldown, so About stays; after
            // "wait 0.5" the same submit goes Back to the Menu.
            Scene.Play("submit");
            Assert.Equal(ScreenType.About, scene.ScreensManager.CurrentScreenType());
            Scene.Play("wait 0.5", "submit");
            Assert.Equal(ScreenType.Menu, scene.ScreensManager.CurrentScreenType());
            Scene.Play("wait 0.5", "submit 0.6");
            Assert.Equal(ScreenType.About, scene.ScreensManager.CurrentScreenType());
        }

        [Fact]
        public void NewGameLetsThePlayerMoveAndASecondStartInsideTheCooldownIsIgnored()
        {
            var scene = Scene.InGame();
            Assert.Equal(ScreenType.Game, scene.ScreensManager.CurrentScreenType());
            // The game is ended and NewGame is called at once: inside the cooldown it is ignored
            // and the player stays dead, while the call after "wait 0.5" revives the player.
            scene.Player.HandlePlayerDeath(FlowManager.GameOverType.None);
            scene.FlowManager.NewGame();
            Assert.True(scene.Player.Dead);
            Scene.Play("wait 0.5");
            scene.FlowManager.NewGame();
            Assert.False(scene.Player.Dead);
            Scene.Play("right 1");
            Assert.True(scene.Player.transform.position.x > 0.1f);
        }

        [Fact]
        public void MovingFlipsTheFacingAndLettingGoSlowsToRest()
        {
            var scene = Scene.InGame();
            // Moving left flips the body's x scale negative and plays "floating"; the player keeps
            // drifting left during the "wait 0.1" that follows.
            Scene.Play("left 1");
            var x = scene.Player.transform.position.x;
            Assert.True(x < -0.1f);
            Assert.True(scene.Player.Body.localScale.x < 0);
            Assert.Equal("floating", Sprite(scene));
            Scene.Play("wait 0.1");
            Assert.True(scene.Player.transform.position.x < x);
            Scene.Play("right 0.5");
            Assert.True(scene.Player.Body.localScale.x > 0);
            // After "wait 1" the player rests on "iddle", and a further "wait 1" leaves x exactly
            // unchanged, so the slowdown ends at zero speed.
            Scene.Play("wait 1");
            var rest = scene.Player.transform.position.x;
            Assert.Equal("iddle", Sprite(scene));
            Scene.Play("wait 1");
            Assert.Equal(rest, scene.Player.transform.position.x);
        }

        [Fact]
        public void PassingAWallPlaysThePassingSpriteSlowsAndShowsTheRandomTileInside()
        {
            var scene = Scene.InGame();
            Scene.Play("right 2.4", "right 0.2");
            Assert.Equal("passing", Sprite(scene));
            Assert.Contains("fx_wall_penetrate", MasterAudio.SoundsPlaying);
            Assert.True(scene.NonTriggerWallCollider.enabled);
            var x = scene.Player.transform.position.x;
            Scene.Play("right 0.3");
            Assert.True(scene.NonTriggerWallCollider.enabled);
            // After 0.6 of pushing inside the wall the solid collider is disabled, and over that
            // span x moved less than 0.02, which shows the slowdown.
            Scene.Play("right 0.3");
            Assert.False(scene.NonTriggerWallCollider.enabled);
            Assert.True(scene.Player.transform.position.x - x < 0.02f);
            Scene.Play("right 2.5");
            Assert.True(scene.RandomTile.gameObject.activeSelf);
            Assert.Contains(scene.RandomTile.GetComponent<tk2dSprite>().spriteId, new[] {3, 7, 11, 12});
        }

        [Fact]
        public void EnteringAWallFromBelowPlaysThePassingTopSprite()
        {
            var scene = Scene.InGame();
            Scene.Play("down 2", "right 3.6", "up 1.2");
            Assert.Equal("passingTop", Sprite(scene));
        }

        [Fact]
        public void StillInsideAWallPromptsToRestAndSubmitEndsTheGameAsNormal()
        {
            var scene = Scene.InGame();
            // The rest prompt is hidden after "wait 1.5" and shown after 1 more, so it appears
            // between those two totals of waiting.
            Scene.Play("right 2.4", "right 3", "wait 1.5");
            Assert.False(scene.PressToRest.gameObject.activeSelf);
            Scene.Play("wait 1");
            Assert.True(scene.PressToRest.gameObject.activeSelf);
            Scene.Play("submit");
            Scene.Play("wait 3");
            Assert.Equal(ScreenType.GameOver, scene.ScreensManager.CurrentScreenType());
            Assert.Equal("You rest inside the wall, at last.", scene.GameOverText.text);
        }

        [Fact]
        public void WaitingPastFourSecondsInsideAWallRestsByForceAsIndecise()
        {
            var scene = Scene.InGame();
            // The prompt shows at 2.5 of waiting and is gone by 4.5; the game then ends with the
            // indecisive text.
            Scene.Play("right 2.4", "right 3", "wait 2.5");
            Assert.True(scene.PressToRest.gameObject.activeSelf);
            Scene.Play("wait 2");
            Assert.False(scene.PressToRest.gameObject.activeSelf);
            Scene.Play("wait 3");
            Assert.Equal("You could not decide, so the wall decided for you.", scene.GameOverText.text);
        }

        [Fact]
        public void TheSpecialRoomGlowsRestsAsSpecialAndLeavingBringsTheIddleSpriteBack()
        {
            var scene = Scene.InGame();
            // Staying in the special room plays "specialGlow" and its sound; moving up out of it
            // stops both, and returning and submitting ends with the special text.
            Scene.Play("down 2.8", "wait 0.5");
            Assert.Equal("specialGlow", Sprite(scene));
            Assert.Contains("fx_player_nearspecialtile", MasterAudio.SoundsPlaying);
            Scene.Play("up 0.6", "wait 0.5");
            Assert.Equal("iddle", Sprite(scene));
            Assert.DoesNotContain("fx_player_nearspecialtile", MasterAudio.SoundsPlaying);
            Scene.Play("down 0.6", "submit", "wait 3");
            Assert.Equal(ScreenType.GameOver, scene.ScreensManager.CurrentScreenType());
            Assert.Equal("You found the special place to rest.", scene.GameOverText.text);
            Assert.Equal(new Color(0.647f, 0.647f, 0.647f).r, scene.GameOverScreen.TextColor.r);
        }

        [Fact]
        public void SpikesHurtOncePerCooldownAndTheFifthHurtKills()
        {
            var scene = Scene.InGame();
            // The second left push reaches the spikes: one hurt drops the alpha from 1 to 0.8 and
            // tints the sprite so green falls below 1.
            Scene.Play("left 2.2", "left 0.1");
            Assert.Contains("fx_player_spikehit", MasterAudio.SoundsPlaying);
            Assert.Equal(0.8f, scene.Player.PlayerSprites.Alpha, 3);
            Assert.True(scene.Player.PlayerSprites.Active().Sprite.color.g < 1f);
            // Still 0.8 after "wait 0.3", so no second hurt comes inside the cooldown; after 0.7
            // more, 1.0 in all, the second hurt makes it 0.6.
            Scene.Play("wait 0.3");
            Assert.Equal(0.8f, scene.Player.PlayerSprites.Alpha, 3);
            Scene.Play("wait 0.7");
            Assert.Equal(0.6f, scene.Player.PlayerSprites.Alpha, 3);
            // By "wait 2" more the player is dead: "dead" plays, the hat hides and the music
            // stops; the game over text and black background follow.
            Scene.Play("wait 2");
            Assert.True(scene.Player.Dead);
            Assert.Equal("dead", Sprite(scene));
            Assert.False(scene.Hat.gameObject.activeSelf);
            Assert.DoesNotContain("BG_BelteRia", MasterAudio.SoundsPlaying);
            Scene.Play("wait 2.5");
            Assert.Equal("The spikes got you.", scene.GameOverText.text);
            Assert.Equal(Color.black.r, scene.GameOverScreen.bg.color.r);
        }

        [Fact]
        public void APowerupRefillsLifeHidesAndComesBackOnceThePlayerIsDead()
        {
            var scene = Scene.InGame();
            // Touching the spikes lowers the alpha, then the path right and up reaches the
            // powerup, which sets alpha back to 1 and hides itself; death makes it active again.
            Scene.Play("left 2.2", "left 0.1", "right 2.7", "wait 0.5");
            Assert.True(scene.Player.PlayerSprites.Alpha < 1f);
            Scene.Play("up 2.5");
            Assert.Equal(1f, scene.Player.PlayerSprites.Alpha);
            Assert.False(scene.Powerup.activeSelf);
            scene.Player.HandlePlayerDeath(FlowManager.GameOverType.None);
            Scene.Play("wait 0.1");
            Assert.True(scene.Powerup.activeSelf);
        }

        [Fact]
        public void GameOverShowsTheEndingsColoursAndAgainStartsANewGame()
        {
            var scene = Scene.InGame();
            Scene.Play("right 2.4", "right 3", "wait 2.5", "submit", "wait 3");
            // Only one channel of each colour is compared, by exact float equality with the value
            // the Color constructor stores.
            Assert.Equal(new Color(0.396f, 0.643f, 0.607f).g, scene.GameOverScreen.bg.color.g);
            Assert.Equal(new[] {"> Again"}, Texts(scene, ScreenType.GameOver));
            Assert.Equal(new Color(0.356f, 0.192f, 0.356f).g, scene.Items[ScreenType.GameOver][0].text.color.g);
            Scene.Play("submit");
            Assert.Equal(ScreenType.Game, scene.ScreensManager.CurrentScreenType());
            Assert.Equal(GameScene.PlayerStart.x, scene.Player.transform.position.x, 3);
            Assert.False(scene.Player.Dead);
        }

        [Fact]
        public void TheIddleSpritePlaysAgainAtRandomIntervals()
        {
            var scene = Scene.Load();
            int starts = 0;
            bool was = false;
            // Counts rising edges of Iddle.Playing over 400 frames, so one long play counts once;
            // between 2 and 8 starts shows replays happen more than once yet stay spaced out.
            for (int frame = 0; frame < 400; frame++)
            {
                Host.Frame();
                if (scene.Iddle.Playing && !was) starts++;
                was = scene.Iddle.Playing;
            }
            Assert.InRange(starts, 2, 8);
        }
    }
}
