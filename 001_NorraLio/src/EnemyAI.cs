/*
 * Human subclass that drives a NavMeshAgent toward a player transform and mirrors its state onto
 * Animator triggers. Start enters Chase, and Update runs HandleAIState every frame. Touching a
 * Crowd collider stops both agents, switches to Attack and knifes that Human. A gun hit freezes
 * movement and animation, and BulletReached then plays Death at reduced speed.
 */
using UnityEngine;

[RequireComponent(typeof(NavMeshAgent))]
public class EnemyAI : Human
{
    /// <summary>
    /// One shared AIState per State value. Each trigger hash is computed once, when the class is
    /// first used.
    /// </summary>
    public class States
    {
        public static readonly AIState Idle = new AIState("Idle", State.Idle);
        public static readonly AIState Walk = new AIState("Walk", State.Walk);
        public static readonly AIState Run = new AIState("Run", State.Run);
        public static readonly AIState Chase = new AIState("Chase", State.Chase);
        public static readonly AIState Attack = new AIState("Attack", State.Attack);
        public static readonly AIState Death = new AIState("Death", State.Death);
    }

    public class AIState
    {
        private int mStateHash;
        private State mContainingState;

        public AIState(string stateName, State state)
        {
            // The animator needs trigger parameters named exactly Idle, Walk, Run, Chase, Attack
            // and Death, because SetTrigger uses these hashes.
            mStateHash = Animator.StringToHash(stateName);
            mContainingState = state;
        }

        public int StateHash
        {
            get
            {
                return mStateHash;
            }
        }

        public State ContainingState
        {
            get
            {
                return mContainingState;
            }
        }
    }

    public enum State
    { Idle, Walk, Run, Chase, Attack, Death }

    public State currentState;
    private NavMeshAgent agent;
    [SerializeField]
    private Transform playerTransform;

    [SerializeField]
    private Animator animator;

    public override void ReceivedMeleeAttack()
    {
    }

    public override void ReceivedThrowableAttack(bool hero_, Throwable.ThrowableType type_, float damage_, Transform source_)
    {
        switch (type_)
        {
            case Throwable.ThrowableType.Banana:
                break;
            case Throwable.ThrowableType.Bottle:
                break;
            case Throwable.ThrowableType.Brick:
                break;
            case Throwable.ThrowableType.Knife:
                break;
        }
    }


    public override void ThrowableReached()
    {
    }

    public override void MeleeAttackReached()
    {
    }

    public override void cbOnPlayButtonClickedEvent()
    {
        
    }

    public override void OnPlayerLocationReached()
    {
    }

    public override void PauseAIState()
    {
    }

    public override void ResumeAIState()
    {
    }

    public override void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    public override void Start()
    {
        SetState(States.Chase);
    }

    void HandleAIState()
    {
        switch (currentState)
        {
            case State.Idle:
                break;
            case State.Walk:
                break;
            case State.Run:
                break;
            case State.Chase:
                // Resetting the destination every frame keeps the agent following a moving player.
                // playerTransform must be set, either serialized or through the two-argument
                // SetState.
                agent.SetDestination(playerTransform.position);
                break;
            case State.Attack:
                // Zeroing speed holds the agent in place. Nothing shown restores it, so it stays
                // stopped after an attack.
                agent.speed = 0.0f;
                break;
            case State.Death:
                break;
        }
    }

    public void SetState(AIState state)
    {
        currentState = state.ContainingState;
        animator.SetTrigger(state.StateHash);
    }

    public void SetState(AIState state, Transform player)
    {
        // Once dead, this overload leaves the state unchanged and only fires Idle. The
        // single-argument overload has no such check.
        if(currentState == States.Death.ContainingState)
        {
            animator.SetTrigger(States.Idle.StateHash);
            return;
        }
        currentState = state.ContainingState;
        playerTransform = player;
        animator.SetTrigger(state.StateHash);
    }

    /// <summary>
    /// Needs a trigger collider, and the Crowd object must carry both a NavMeshAgent and a Human
    /// component.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if(collider.tag == "Crowd")
        {
            agent.speed = 0.0f;
            collider.GetComponent<NavMeshAgent>().speed = 0.0f;
            currentState = EnemyAI.States.Attack.ContainingState;
            
            animator.SetTrigger(EnemyAI.States.Attack.StateHash);
            collider.GetComponent<Human>().ReceivedKnifeAttack(false,0);
        }
    }
    public override void Update()
    {
        HandleAIState();
    }
        
    public override void ReceivedGunFier(bool hero_, bool isHeadShot_, float damage_, Transform source_)
    {
        // Freezing the agent and the animator pauses the enemy until BulletReached runs.
        agent.speed = 0.0f;
        animator.speed = 0.0f;
    }

    public override void BulletReached()
    {
        // The animator resumes at 30% speed, so Death plays slowly. The agent speed stays 0.
        animator.speed = 0.3f;
        SetState(EnemyAI.States.Death);
    }

    public override void ReceivedKnifeAttack(bool hero_, float damage_)
    {
        
    }

    public override void cbMissionEventReceiver(MissionManager.MissionEvent missionEvent_, GameObject go_)
    {
        
    }
}
