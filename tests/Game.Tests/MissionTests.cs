using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Playing a mission: MissionManager deciding win and lose, CrowdAI switching its states.</summary>
    public class MissionTests : Scene, IDisposable
    {
        /// <summary>
        /// Roots of the characters that Character built in the current test, kept for Dispose to
        /// destroy.
        /// </summary>
        readonly List<GameObject> mCharacters = new List<GameObject>();

        /// <summary>The mission events are static: handlers left by earlier tests' scenes are dropped.</summary>
        public MissionTests()
        {
            MissionManager.OnMissionEvent = null;
            MissionManager.OnGameOverEvent = null;
        }

        /// <summary>A mission scene: the mission manager under its level object, and the hero (Human.Update measures the distance to it; its own script needs the hero-model manager, so it stays switched off here).</summary>
        static MissionManager Mission()
        {
            MissionManager mission = Add<MissionManager>();
            mission.transform.SetParent(new GameObject("Level").transform);
            // Disabled before its first frame so its own script never runs, while the object still
            // exists for the characters to measure against.
            Add<HeroScript>().enabled = false;
            return mission;
        }

        /// <summary>A crowd character as the scene holds it: its configs on the root, and below it the AI with its head bone, icons, speech bubble and states.</summary>
        CrowdAI Character(CrowdAI.Role role, params string[] states)
        {
            GameObject root = new GameObject(role.ToString());
            // The root stays inactive while its configs and children are attached, and is switched
            // on only once the hierarchy is complete, so no component on it starts with a
            // half-built character.
            root.SetActive(false);
            // Role, health and gender are non-public inspector fields, so Set writes them by
            // reflection, as the scene would have filled them.
            Set(root.AddComponent<AIConfig>(), "_Role", role);
            Set(root.AddComponent<AttributeConfig>(), "_Health", 100f);
            CostumeConfig costume = root.AddComponent<CostumeConfig>();
            Set(costume, "_Gender", CostumeConfig.Genders.Cop);
            CrowdAI ai = Child<CrowdAI>(root, "AI");
            ai.gameObject.AddComponent<Animator>();
            // The head bone is marked as HeadJ through its _BoneType field.
            Set(Child<LocalTransform>(ai.gameObject, "Head_J"), "_BoneType", Bones.BoneType.HeadJ);
            Child<Arrow>(ai.gameObject, "Arrow");
            Child<ThrowableIcon>(ai.gameObject, "ThrowableIcon");
            // The speech bubble gets a Text child that carries both a TextMesh and a MeshRenderer.
            Child<TextMesh>(Child<SpeechBubble>(ai.gameObject, "SpeechBubble").gameObject, "Text").gameObject.AddComponent<MeshRenderer>();
            // Each requested name becomes a State child under the AI with an empty speech text,
            // and the state-switching test finds these children again by name.
            foreach (string state in states) Set(Child<State>(ai.gameObject, state), "_SpeechBubbleText", "");
            root.SetActive(true);
            mCharacters.Add(root);
            return ai;
        }

        /// <summary>
        /// Makes an object with the given name under parent and returns the component added to it,
        /// so calls can be nested to build deeper hierarchies.
        /// </summary>
        static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        [Fact]
        public void KillingEveryRequiredEnemyWins()
        {
            MissionManager mission = Mission();
            CrowdAI first = Character(CrowdAI.Role.Enemy), second = Character(CrowdAI.Role.Enemy);
            Character(CrowdAI.Role.Normal);
            // One frame runs the start of the manager and the characters before any kill is
            // reported.
            Engine.Frame();

            // GotKilled takes the character's root, which is the parent of the AI object, not the
            // AI object itself.
            mission.GotKilled(first.transform.parent.gameObject, null, false, false, HeroScript.WeaponType.Gun);
            // One of the two enemies is still alive, so the mission is not over yet, although the
            // Normal character also lives.
            Assert.False(mission.GameOver);
            mission.GotKilled(second.transform.parent.gameObject, null, false, false, HeroScript.WeaponType.Gun);

            // The second enemy's death ends the mission as a success while the Normal character is
            // still alive.
            Assert.True(mission.GameOver && mission.MissionSuccess);
            Assert.True(second.IsFinal);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void KillingAVictimLoses()
        {
            MissionManager mission = Mission();
            Character(CrowdAI.Role.Enemy);
            CrowdAI victim = Character(CrowdAI.Role.Victim);
            Engine.Frame();

            // Killing the Victim ends the mission as a loss at once, even with the enemy still
            // alive.
            mission.GotKilled(victim.transform.parent.gameObject, null, false, false, HeroScript.WeaponType.Gun);

            Assert.True(mission.GameOver);
            Assert.False(mission.MissionSuccess);
            Assert.True(victim.IsFinal);
        }

        [Fact]
        public void SetAIStateSwitchesTheActiveStateUntilTheCharacterDies()
        {
            Mission();
            CrowdAI ai = Character(CrowdAI.Role.Normal, "Walk", "Scared");
            Engine.Frame();
            State walk = ai.transform.Find("Walk").GetComponent<State>(), scared = ai.transform.Find("Scared").GetComponent<State>();
            // After the first frame the Walk state object is still inactive.
            Assert.False(walk.gameObject.activeSelf);

            // Two switches in a row: only the last one stays current, and the object of the state
            // it replaced is turned off.
            ai.SetAIState(walk);
            ai.SetAIState(scared);
            Engine.Frame();
            Assert.Same(scared, ai.CurrentAIState);
            Assert.True(scared.gameObject.activeSelf);
            Assert.False(walk.gameObject.activeSelf);

            // Once IsDead is set, SetAIState changes nothing: the current state and the state
            // objects keep their values.
            ai.IsDead = true;
            ai.SetAIState(walk);
            Assert.Same(scared, ai.CurrentAIState);
            Assert.False(walk.gameObject.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// A mission scene (its mission manager, particle locator, navigation handler, hero and an
        /// enemy) over the StartUp managers, whose hero manager lends the hero the selected model;
        /// the navigation handler stays off, as its Start places the hero on points this scene lacks.
        /// </summary>
        [Fact]
        public void TheHeroTakesItsGunAndMeleeAndThrowsAPickedUpBottle()
        {
            Type[] managers = { typeof(SaveDBManager), typeof(CurrencyManager), typeof(XPManager), typeof(ChapterDBManager), typeof(CharDBManager), typeof(MissionDBManager),
                typeof(GameHeroManager), typeof(SoundManager), typeof(CommonAnalyticAdapter), typeof(AchievementHandler), typeof(TimerManager) };
            // The StartUp managers are built inside Engine.LoadObjects, in the order the array
            // lists them.
            Engine.LoadObjects(() => { foreach (Type manager in managers) Program.AddSceneObject(manager); });
            Add<MissionManager>().transform.SetParent(new GameObject("Level").transform);
            Add<Locator>();
            Add<DirectionalNavigationHandler>().enabled = false;
            HeroScript hero = new GameObject("Hero", typeof(Animator), typeof(NavMeshAgent)).AddComponent<HeroScript>();
            CrowdAI enemy = Character(CrowdAI.Role.Enemy);
            // A loose bottle with its Rigidbody and BoxCollider, which the hero later picks up and
            // throws.
            Throwable bottle = new GameObject("Bottle", typeof(Rigidbody), typeof(BoxCollider)).AddComponent<Throwable>();
            Engine.Frame();
            // Puts the hero into its initial mission state, and the next frame runs before the
            // selected model's props are read.
            hero.StartMissionInitialState(UiMissionDetail.MissionDetailState.End);
            Engine.Frame();
            // The prop locations belong to the hero model that GameHeroManager has selected, not
            // to the HeroScript object.
            PropsPositionData hand = GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().PropsParent.GetComponent<PropsPositionData>();

            // Weapons are changed through the static umbrella-menu event, which the menu buttons
            // raise.
            UmbrellaMenu.OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Gun, null);
            Assert.True(hand.GunLoaction.ParentTransform.gameObject.activeInHierarchy);
            Assert.Equal(1, hand.GunLoaction.ParentTransform.childCount);
            // Changing to melee switches off the gun's parent and fills the melee location.
            UmbrellaMenu.OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Melee, null);
            Assert.False(hand.GunLoaction.ParentTransform.gameObject.activeSelf);
            Assert.Equal(1, hand.MeleeLocation.ParentTransform.childCount);

            // OnSelect picks the bottle up, and choosing Throwable with the bottle type then
            // parents it to the hand's bottle location.
            bottle.OnSelect();
            UmbrellaMenu.OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Throwable, (int)Throwable.ThrowableType.Bottle);
            Assert.Same(hand.PickablePropsPositionDataRef.ThrowablePropDict[Throwable.ThrowableType.Bottle].ParentTransform, bottle.transform.parent);
            // The enemy is registered as the target before the throw event that the animation
            // would send.
            hero.RegisterHumanForThrowableAttack(enemy);
            hero.cbThrowEventReceiver();
            // The throw releases the bottle from the hand, and the hero goes back to melee.
            Assert.Null(bottle.transform.parent);
            Assert.Equal(HeroScript.WeaponType.Melee, hero.CurrWeapon.Type);
            // Two seconds after the throw, the bottle's object has been switched off.
            Engine.Advance(2);
            Assert.False(bottle.gameObject.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheCameraFollowsTheHeroIntoItsEntryInASceneWithoutANavigationHandler()
        {
            Add<HeroScript>().enabled = false;
            CamHandler cam = new GameObject("Camera", typeof(Camera), typeof(TweenCameraBreadth), typeof(TweenRot)).AddComponent<CamHandler>();
            Engine.Frame();
            int state = HeroScript.sCurrState;
            // HeroScript.sCurrState is static, so the finally puts back the old value and later
            // tests do not start in the entry state.
            HeroScript.sCurrState = HeroAnimData.STATE_ENTRY_00;
            try
            {
                // With the hero in its entry state and no navigation handler in the scene, neither
                // PlayerStateChanged nor the following frame may throw.
                cam.PlayerStateChanged();
                Engine.Frame();
            }
            finally { HeroScript.sCurrState = state; }
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>Takes the characters down as a scene unload would, so their handlers leave the static mission events.</summary>
        void IDisposable.Dispose()
        {
            // The roots are destroyed at once, before the base Dispose removes the data folder.
            foreach (GameObject character in mCharacters) UnityEngine.Object.DestroyImmediate(character);
            base.Dispose();
        }
    }
}
