/*
 * Drives a crowd character with one State object current at a time. It switches states by
 * deactivating the old state's GameObject and activating the new one, and forwards animation and
 * mission events to the current state. Gun, throwable, melee and knife hits reduce or zero Health,
 * report the kill to the mission manager and choose a death animation from the hit direction. Once
 * IsDead is set, most handlers return early. tempHeadShot carries a lethal gun head shot into the
 * later arrival handlers, where enemies show head-shot coins.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;


[RequireComponent(typeof(UnityEngine.NavMeshAgent))]
public class CrowdAI : Human
{
    // Type of Role of the AI
    public enum Role
    {
        Normal,
        Victim,
        Enemy,
        Helper,
        Defence
    }

    // Reference to the AI that are controlling the Actions 
    private State mCurrentAIState;
    /// <summary>
    /// Kept only so the next SetAIState can deactivate it.
    /// </summary>
    private State mPreviousAIState;

    private bool tempHeadShot;

    public State CurrentAIState
    {
        get { return mCurrentAIState; }
    }

    public override void Start()
    {
        base.Start();

        tempHeadShot = false;
    }

    public override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Ignored once dead, after game over, or for a null state. Passing the current state again
    /// deactivates it and then reactivates it. The agent is sent to its own position so it halts in
    /// place.
    /// </summary>
    public void SetAIState(State state_)
    {
        if (IsDead || MissionManagerRef.GameOver)
            return;

        if (state_ != null)
        {
            mPreviousAIState = mCurrentAIState;

            // Deactivating the previous AI
            mCurrentAIState = state_;
            // The state gets its back-reference before its object is activated.
            mCurrentAIState.CrowdAIInstance = this;

            if (mPreviousAIState != null)
                mPreviousAIState.gameObject.SetActive(false);

            if (mCurrentAIState != null)
                mCurrentAIState.gameObject.SetActive(true);

            if (Agent.enabled)
            {
                Agent.updateRotation = true;

                Agent.SetDestination(Agent.gameObject.transform.position);
            }
        }
    }

    public override void ShowParticle(Location location_)
    {
        base.ShowParticle(location_);

        // After the base effect, the location and this object are broadcast to Locator listeners.
        Locator.OnParticleEffectsEvent.Invoke(location_, gameObject);
    }

    // Method to trigger the AnimationStateCompleteEvent() of the state
    public void AnimationStateCompleteEvent()
    {
        // Events that arrive after death are dropped.
        if (IsDead)
        {
            return;
        }

        mCurrentAIState.AnimationStateCompleteEvent();
    }

    // Method to trigger the AnimationStateInBetweenEvent() of the state
    public void AnimationStateInBetweenEvent()
    {
        if (IsDead)
        {
            return;
        }

        mCurrentAIState.AnimationStateInBetweenEvent();
    }

    // Handle the cbOnPlayButtonClickedEvent
    public override void cbOnPlayButtonClickedEvent()
    {
        // Works with OnPlayerLocationReached: with StartOnNavigation false the first state starts
        // here, otherwise it starts there. When a ChapterDBManager exists, neither method starts
        // it during the power-up FTUE mission.
        if (ChapterDBManager.Instance != null)
        {
            if (!StartOnNavigation && !ChapterDBManager.Instance.IsPowerUpFTUEMission()) // if its power up mission start no destination 
            {
                SetAIState(FirstState);
            }
        }
        else
        {
            if (!StartOnNavigation) 
            {
                SetAIState(FirstState);
            }
        }

         
    }

    public override void OnPlayerLocationReached()
    {
        if (ChapterDBManager.Instance != null)
        {
            if (StartOnNavigation && !ChapterDBManager.Instance.IsPowerUpFTUEMission()) // if its power up mission start no destination 
            {
                SetAIState(FirstState);
            }
        }
        else
        {
            if (StartOnNavigation)
            {
                SetAIState(FirstState);
            }
        }
    }

    /// <summary>
    /// Health falls by damage_. At zero or below the character dies; otherwise it sets Injured and
    /// plays the Impact reaction.
    /// </summary>
    public override void ReceivedGunFier(bool hero_, bool isHeadShot_, float damage_, Transform source_)
    {
        if (IsDead)
            return;



        Health -= damage_;

        if (Health <= 0.0f)
        {

            IsDead = true;

            try
            {
            }
            catch (System.Exception ex)
            {
                Debug.Log("ReceivedGunFier error :" + ex.ToString());
            }

            Agent.speed = 0.0f;



            // The kill is reported with the parent object and the HolderInstance found in the
            // children.
            MissionManagerRef.GotKilled(transform.parent.gameObject, GetComponentInChildren<HolderInstance>(), hero_, isHeadShot_, HeroScript.WeaponType.Gun);




            HideMeleeIcon();

            HideThrowableIcon();



            if (isHeadShot_)
            {
                tempHeadShot = true;
            }

            // When the mission is already won, the animator is frozen here and the sound, coins
            // and death trigger are skipped.
            if (MissionManagerRef.MissionSuccess)
            {
                CrowdAnimator.speed = 0.0f;
            }
            else
            {
                HandleDeathSound();

                if (AIConfig.Role == Role.Enemy && tempHeadShot)
                {
                    tempHeadShot = false;
                    ShowParticle(Location.HeadShotCoins);
                }

                CrowdAnimator.SetTrigger(EnemyAI.States.Death.StateHash);
            }

            // Yaw of the rotation from the shooter's forward to this character's forward,
            // truncated to a whole degree. A shot from behind, with both facing the same way,
            // gives 0. Facing each other gives 180.
            int sideIndex = (int)Quaternion.FromToRotation(source_.forward, gameObject.transform.forward).eulerAngles.y;

            PlayDeathAnimation(sideIndex);
        }

        else
        {
            Injured = true;

            CrowdAnimator.SetTrigger("Impact");
        }
    }

    /// <summary>
    /// Only Female and Male play a sound; any other gender stays silent.
    /// </summary>
    private void HandleDeathSound()
    {
        if (ConstumeConfigType.Gender == CostumeConfig.Genders.Female)
        {
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.FEMALE_DEATH, false, 0.5f);
        }
        else if (ConstumeConfigType.Gender == CostumeConfig.Genders.Male)
        {
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.MALE_DEATH, false, 0.5f);
        }
    }

    /// <summary>
    /// Plays the death at half animator speed. DeathAnimationInBetweenEvent raises it back to full
    /// speed.
    /// </summary>
    public override void BulletReached()
    {
        HandleDeathSound();
        CrowdAnimator.speed = 0.5f;

        CrowdAnimator.SetTrigger(EnemyAI.States.Death.StateHash);

        if (AIConfig.Role == Role.Enemy && tempHeadShot)
        {
            tempHeadShot = false;
            base.ShowParticle(Location.HeadShotCoins);
        }
    }

    public override void ReceivedThrowableAttack(bool hero_, Throwable.ThrowableType type_, float damage_, Transform source_)
    {
        // Also ignored while paused or when the hero is not aiming.
        if (IsDead || GamePaused || !HeroAnimData.IsInAimState())
            return;


        // A hero hit replaces the passed type, damage and source with the hero's current
        // throwable, power and transform. The hero's weapon must be a WeaponThrowable, or the cast
        // throws.
        if (hero_)
        {/* it won't handle knife just raining on body  */
            Hero.RegisterHumanForThrowableAttack(this);

            ShowThrowableIconFlag = false;

            HideThrowableIcon();

            type_ = ((HeroScript.WeaponThrowable)Hero.CurrWeapon).ThrowableType;

            damage_ = HeroScript.HeroAttributes.sPower;

            source_ = (Hero).transform;
        }

        //Temp measure
        Health = 0;

        // Health was just forced to zero, so this branch runs for every hit that passes the
        // guards, whatever damage_ is.
        if (Health <= 0.0f)
        {
            IsDead = true;

            Agent.speed = 0.0f;

            MissionManagerRef.GotKilled(transform.parent.gameObject, GetComponentInChildren<HolderInstance>(), hero_, false, HeroScript.WeaponType.Throwable);

            CrowdAnimator.speed = 0.0f;

            // Every listed type sets the same death trigger; any other type sets none.
            switch (type_)
            {
                case Throwable.ThrowableType.Bottle:
                    CrowdAnimator.SetTrigger(EnemyAI.States.Death.StateHash);
                    break;

                case Throwable.ThrowableType.Brick:
                    CrowdAnimator.SetTrigger(EnemyAI.States.Death.StateHash);
                    break;

                case Throwable.ThrowableType.Knife:
                    CrowdAnimator.SetTrigger(EnemyAI.States.Death.StateHash);
                    break;

                case Throwable.ThrowableType.Banana:
                    CrowdAnimator.SetTrigger(EnemyAI.States.Death.StateHash);
                    break;

                case Throwable.ThrowableType.Coconut:
                    CrowdAnimator.SetTrigger(EnemyAI.States.Death.StateHash);
                    break;

                case Throwable.ThrowableType.Wrench:
                    CrowdAnimator.SetTrigger(EnemyAI.States.Death.StateHash);
                    break;
            }

            int sideIndex = (int)Quaternion.FromToRotation(source_.forward, gameObject.transform.forward).eulerAngles.y;

            PlayDeathAnimation(sideIndex);
        }
        else
        {
            Injured = true; 
            CrowdAnimator.SetTrigger("Impact");
        }
    }

    /// <summary>
    /// Coins show here only if a lethal gun head shot left tempHeadShot set.
    /// </summary>
    public override void ThrowableReached()
    {
        HandleDeathSound();
        if (AIConfig.Role == Role.Enemy && tempHeadShot)
        {
            tempHeadShot = false;
            base.ShowParticle(Location.HeadShotCoins);
        }
    }

    public override void ReceivedMeleeAttack()
    {
        if (IsDead || GamePaused)
            return;

        // The outcome arrives later through MeleeAttackReached.
        Hero.RegisterHumanForMelee(this);
    }

    /// <summary>
    /// Restores the pose saved in PreviousPos and PreviousRot, then branches on the hero's melee
    /// result.
    /// </summary>
    public override void MeleeAttackReached()
    {
        CrowdAnimator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;

        transform.position = PreviousPos;

        transform.eulerAngles = PreviousRot;

        if (Hero.MeleeResult)
        {
            MeleeIcon.SetActive(false);
            ShowMeleeIconFlag = false;

            MissionManager.OnMissionEvent.Invoke(MissionManager.MissionEvent.SomeoneGotKilled, transform.parent.gameObject);

            MissionManagerRef.GotKilled(transform.parent.gameObject, GetComponentInChildren<HolderInstance>(), true, false,HeroScript.WeaponType.Melee);

            IsDead = true;

            Agent.speed = 0.0f;
            HideMeleeIcon();

            HideThrowableIcon();

            // Lifetime bash counter: a stored 4 becomes 5, which is saved and passed to
            // achievements.
            int tempInt = SavedData.GetData(SavedData.INT_PREF.PREF_GUYS_BASHED);
            tempInt++;
            SavedData.StoreData(SavedData.INT_PREF.PREF_GUYS_BASHED, tempInt);
            AchievementHandler.Instance.BadGuysBashed(tempInt);

            // Disabling the Badguy if the tag is specified in the inspector
            if (AIConfig.DisableOnMeleeDeath)
                AIConfig.gameObject.SetActive(false);

            // Called directly. It acts only when the game is over and IsFinal is set.
            DeathAnimationCompleteEvent();
        }
        else
        {
            // On a lost melee, the AI state resumes, the agent is re-enabled and the game ends.
            ResumeAIState();

            Agent.enabled = true;

            MissionManager.OnMissionEvent.Invoke(MissionManager.MissionEvent.MeleeFailed, transform.parent.gameObject);

            MissionManagerRef.GameOver = true;

            MissionManager.OnGameOverEvent.Invoke();

            MissionManagerRef.MissionOver();
        }
        // On a loss for female characters, the game-over steps run here only if the game is not
        // already over.
        if (Hero.MeleeResult == false && Gender == CostumeConfig.Genders.Female && !MissionManagerRef.GameOver)
        {
            MissionManagerRef.GameOver = true;

            MissionManager.OnGameOverEvent.Invoke();

            MissionManagerRef.MissionOver();
        }
    }

    /// <summary>
    /// Lethal knife hits always use DeathType 0, and IsDead is set only after the kill is reported.
    /// </summary>
    public override void ReceivedKnifeAttack(bool hero_, float damage_)
    {
        if (IsDead)
            return;

        Health -= damage_;

        if (Health <= 0.0f)
        {
            CrowdAnimator.SetTrigger(EnemyAI.States.Death.StateHash);
            PlayDeathAnimation(0);
            MissionManagerRef.GotKilled(transform.parent.gameObject, GetComponentInChildren<HolderInstance>(), hero_, false, HeroScript.WeaponType.Utility);
            IsDead = true;
        }
        else
        {
            Injured = true;

            CrowdAnimator.SetTrigger("Impact");
        }
    }

    /// <summary>
    /// Broadcasts the kill, then lifts the animator to at least normal speed after the 0 or 0.5 set
    /// on the death paths.
    /// </summary>
    public void DeathAnimationInBetweenEvent()
    {
        MissionManager.OnMissionEvent.Invoke(MissionManager.MissionEvent.SomeoneGotKilled, transform.parent.gameObject);

        if (CrowdAnimator.speed < 1.0f)
            CrowdAnimator.speed = 1.0f;
    }

    /// <summary>
    /// MissionOver runs only when the game is over and IsFinal is set; otherwise this does nothing.
    /// </summary>
    public void DeathAnimationCompleteEvent()
    {
        if (MissionManagerRef.GameOver && !IsFinal)
            return;

        if (MissionManagerRef.GameOver)
            MissionManagerRef.MissionOver();
    }

    /// <summary>
    /// Snaps side_ to the nearest listed angle. Including 360 lets angles near a full turn map to
    /// DeathType 0.
    /// </summary>
    private void PlayDeathAnimation(int side_)
    {
        var list = new List<int> { 0, 90, 180, 270, 360, };

        // Ties go to the later value because of >=. For example, 45 picks 90 (DeathType 1) and 315
        // picks 360 (DeathType 0).
        int num = list.Aggregate((x, y) => System.Math.Abs(x - side_) >= System.Math.Abs(y - side_) ? y : x); // This line of code gives you the closest number to side_

        if (num == 0 || num == 360)
            CrowdAnimator.SetInteger("DeathType", 0);
        else if (num == 90)
            CrowdAnimator.SetInteger("DeathType", 1);
        else if (num == 180)
            CrowdAnimator.SetInteger("DeathType", 2);
        else if (num == 270)
            CrowdAnimator.SetInteger("DeathType", 3);
    }

    // Method to handle the events of the level
    public override void cbMissionEventReceiver(MissionManager.MissionEvent missionEvent_, GameObject go_)
    {
        // Events are dropped once dead, after game over, or before any state is set.
        if (IsDead || MissionManagerRef.GameOver)
            return;

        if (mCurrentAIState != null)
        {
            mCurrentAIState.EventOccured(missionEvent_, this, go_);
        }
    }

    /// <summary>
    /// Pause and resume only toggle the current state's object; which state is current does not
    /// change.
    /// </summary>
    public override void PauseAIState()
    {
        if (mCurrentAIState != null)
            mCurrentAIState.gameObject.SetActive(false);
    }

    public override void ResumeAIState()
    {
        if (mCurrentAIState != null)
            mCurrentAIState.gameObject.SetActive(true);
    }
}
