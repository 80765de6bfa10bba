/*
 * Builds the target range by hand and drives GameManager through whole rounds. Hud wires up
 * TargetPracticeUI and its ResultScreen. Range builds one level and a GameManager on an inactive
 * object, so its fields are in place before it wakes. The tests then call LoadLevel and OnKill
 * directly and read points, counters, streaks and the result screen. They also check that spawned
 * cutouts take separate lane spots, and that the retry button is offered after a first loss.
 */
using System.Linq;
using System.Reflection;
using TargetPractice;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Target practice: GameManager scoring a round against its level data and ending it on the HUD.</summary>
    public class TargetPracticeTests : Scene
    {
        /// <summary>The HUD as the range scene holds it, with its result screen and exit popup.</summary>
        static TargetPracticeUI Hud()
        {
            TargetPracticeUI hud = Add<TargetPracticeUI>();
            // Each named HUD text field gets its own Text component to write the timer, counters
            // and goals into.
            foreach (string text in new[] { "_TimerText", "_HeadShotText", "_BodyShotText", "_HeadShotGoalText", "_BodyShotGoalText" })
                Set(hud, text, Add<Text>());
            Set(hud, "_ShootButton", Add<Button>());
            Set(hud, "_ConfirmPopup", new GameObject("ConfirmPopup"));
            ResultScreen result = Add<ResultScreen>();
            // Every private Text field of ResultScreen is filled whatever its name, so a new text
            // field on it needs no change here.
            foreach (FieldInfo text in typeof(ResultScreen).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Text)))
                Set(result, text.Name, Add<Text>());
            // Each result button's object is named after its field, which lets a test find
            // _ButtonRight with GameObject.Find. Each also gets a Text for its label.
            foreach (string button in new[] { "_ButtonLeft", "_ButtonRight" })
            {
                Button b = Add<Button>();
                b.name = button;
                b.gameObject.AddComponent<Text>();
                Set(result, button, b.gameObject);
            }
            Set(result, "_ResultPanel", new GameObject("ResultPanel"));
            Set(result, "_ResultScreenTapButton", Add<Button>());
            // ResultScreen and the HUD point at each other, and both links are set before the HUD
            // is returned.
            Set(result, "_TargetPracticeUi", hud);
            Set(hud, "_ResultScreen", result);
            return hud;
        }

        /// <summary>The range, with the sound it plays: one level needing a head shot among two kills, 10 points a head and 5 a body, and the game manager over the level data, lanes and HUD.</summary>
        static GameManager Range()
        {
            FromStart<SoundManager>();
            Engine.Frame();
            LevelDataContainer level = Add<LevelDataContainer>();
            // Sets the goals to one head shot and two kills in 60 seconds. Below, points are 10
            // per head and 5 per body, with streak multipliers 1 and 1.5.
            Set(level, "_HeadShotKill", 1);
            Set(level, "_NormalKill", 2);
            Set(level, "_LevelTime", 60f);
            LevelData data = Add<LevelData>();
            Set(data, "_LevelDataContainerList", new[] { level });
            Set(data, "_HeadShotPoint", 10);
            Set(data, "_BodyShotPoint", 5);
            Set(data, "_WinStreakmultPlier", new[] { 1f, 1.5f });
            GameObject go = new GameObject("GameManager");
            // The object stays inactive while GameManager's references are set, then is activated
            // so it starts up with them in place.
            go.SetActive(false);
            GameManager game = go.AddComponent<GameManager>();
            Set(game, "_LevelData", data);
            Set(game, "_LocationManager", Add<LocationManager>());
            Set(game, "_TargetPracticeUiRef", Hud());
            go.SetActive(true);
            return game;
        }

        [Fact]
        public void HeadShotScoresBothPointsReachingTheGoalsWinsAndAnInnocentLoses()
        {
            GameManager game = Range();

            game.LoadLevel(0);
            game.OnKill(true, GameManager.CutOutType.EnemyKnife);
            // A head shot scores both kinds of points: 10 + 5 = 15, and both the head and body
            // counters reach 1.
            Assert.Equal(15, game.CurrentPoints);
            Assert.True(game.CurrentHeadShotCounter == 1 && game.CurrentBodyShotCounter == 1);
            Assert.False(game.IsGameOver);

            // A body kill brings the kills to two with one head shot, which meets both goals. The
            // round ends won, the streak becomes 1 and the total is 15 + 5 = 20.
            game.OnKill(false, GameManager.CutOutType.EnemyDesert);
            Assert.True(game.IsGameOver);
            Assert.Equal(1, game.CurrentWinStreak);
            Assert.Equal(20, game.TotalPoints);
            Assert.NotNull(Object.FindObjectOfType<ResultScreen>());

            game.LoadLevel(0);
            // Loading the level again removes the previous result screen.
            Assert.Null(Object.FindObjectOfType<ResultScreen>());
            // Killing an innocent ends the round lost at once. The lose count is 1, the body
            // counter stays 0, and the total keeps the 20 from the won round.
            game.OnKill(false, GameManager.CutOutType.InnocentFeMale01);
            Assert.True(game.IsGameOver);
            Assert.Equal(1, game.LoseCount);
            Assert.Equal(0, game.CurrentBodyShotCounter);
            Assert.Equal(20, game.TotalPoints);
        }

        [Fact]
        public void EachSpawnedCutoutStandsOnItsOwnSpot()
        {
            GameManager game = Range();
            // The level holds three cutouts, three per lane and three per spawn tick, with one
            // default movement entry and one cutout type entry.
            Engine.SetFields(game.LevelDataRef.LevelDataContainerList[0], """{"_PopulationDensity": 3, "_PerLaneCutout": 3, "_PerTimeSpawnLimit": 3, "_MovementTypeArray": [{}], "_CutOutTypeArray": [{}]}""");
            // One lane runs from the origin to x = -10. With 2 units between cutouts, InitPoint
            // lays out the lane's spots.
            Transform end = new GameObject("LaneEnd").transform;
            end.position = new Vector3(-10f, 0f, 0f);
            game.LevelDataRef.LocationLaneContainerList.Add(new LocationLaneContainer { StartPoint = new GameObject("LaneStart").transform, EndPoint = end });
            Set(game.LocationManagerRef, "_DistanceBeetweenCutout", 2f);
            game.LocationManagerRef.InitPoint();
            GameObject cutout = Engine.CreatePrefab("Cutout");
            cutout.AddComponent<TargetCutout>();
            Set(game, "_CutOutPrefab", cutout);
            Set(game, "_LaneParent", new GameObject("Lanes"));

            game.LoadLevel(0);
            game.SpwanCutOut(3);
            // Three ticks of the spawn coroutine fill the lane up to the level's three cutouts.
            for (int i = 0; i < 3; i++) game.gameObject.SendMessage("HandleSpawn");
            // Each cutout's first location container is different, so no two cutouts stand on the
            // same spot.
            Assert.Equal(3, game.TargetCutoutListRef.Select(c => c.CurrLocationConatainer[0]).Distinct().Count());
        }

        [Fact]
        public void AFirstLossOffersTheVideoRetry()
        {
            GameManager game = Range();
            // The round is played here, not started by the HUD over a cutout pool and hero.
            game.TargetPracticeUiRef.gameObject.SetActive(false);
            game.LoadLevel(0);
            // An innocent kill loses the first round. Two seconds later the result screen's right
            // button is interactable.
            game.OnKill(false, GameManager.CutOutType.InnocentFeMale01);
            Engine.Advance(2);
            Assert.True(GameObject.Find("_ButtonRight").GetComponent<Button>().interactable);
        }
    }
}
