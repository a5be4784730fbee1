/*
 * Drives enemies (tag "Damageable") and NPCs (tag "NPC") toward targets, switching between
 * NavMeshAgent pathing and manual steering through Movement. Start picks the nearest building for
 * an enemy or the nearest registered enemy for an NPC, sends the agent to a navmesh point near it,
 * and adds the object to the shared static Enemies or Npcs list; OnDestroy removes it and a level
 * load resets both lists. While the agent is enabled, Update only turns toward the target and
 * attacks near the destination. Once a trigger disables the agent, Update steers directly through
 * SeekPlayer or SeekMonster. The shared counter gates each of the three attack paths by
 * waitForAttack seconds.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

public class AIController : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Length of the desired velocity used by manual steering.
    /// </summary>
    public float MaxVelocity = 3.5f;
    public float MaxForce = 15f;
    /// <summary>
    /// Distance below which manual steering stops and attacks; it is separate from the agent's own
    /// stoppingDistance.
    /// </summary>
    public float stoppingRadius = 1f;
    /// <summary>
    /// Seconds that counter must exceed between two attacks.
    /// </summary>
    public float waitForAttack = 1f;

    /// <summary>
    /// Seconds since the last attack; grows every frame and is reset to 0 by each attack.
    /// </summary>
    private float counter;
    GameObject player;
    GameObject[] house;
    Vector3 velocity;
    float distanceToTarget;

    EnemyAnimation _enemyAnimation;
    NPCAnimation _npcAnimation;

    /// <summary>
    /// Chase target for enemies in SeekPlayer; starts as the player and is replaced by whichever
    /// Player or NPC enters the trigger.
    /// </summary>
    private Transform target;
    private NavMeshAgent agent;
    private Movement movement;

    private EnemyInteract _enemyInteract;
    private NPCInteract _npcInteract;

    private Transform dummyTarget;
    [SerializeField]
    private Transform currentTarget;
    /// <summary>
    /// Shared by every instance, so NPCs can search all live enemies; filled in Start and emptied
    /// in OnDestroy.
    /// </summary>
    private static List<GameObject> enemies;

    private static List<GameObject> npcs;

    /// <summary>
    /// Creates the list on first use so Start can add to it before any level load has reset it.
    /// </summary>
    public static List<GameObject> Enemies
    {
        get
        {
            if (enemies == null)
            {
                enemies = new List<GameObject>();
            }

            return enemies;
        }
    }

    public static List<GameObject> Npcs
    {
        get
        {
            if (npcs == null)
            {
                npcs = new List<GameObject>();
            }

            return npcs;
        }
    }

    #endregion

    #region Unity Methods
    void Start()
    {
        _enemyInteract = GetComponent<EnemyInteract>();
        _npcInteract = GetComponent<NPCInteract>();

        velocity = Vector3.zero;

        player = GameObject.FindGameObjectWithTag("Player");
        house = GameObject.FindGameObjectsWithTag("Building");

        // Animation components are fetched per tag; later tag-specific calls use only the one
        // fetched here.
        if (tag == "NPC")
        {
            _npcAnimation = GetComponent<NPCAnimation>();
            _npcAnimation.PlayRunning();
        }
        if(tag == "Damageable")
        {
            _enemyAnimation = GetComponent<EnemyAnimation>();
        }

        // Requires an object tagged "Player" in the scene.
        target = player.GetComponent<Transform>();

        agent = GetComponent<NavMeshAgent>();
        movement = GetComponent<Movement>();

        GameObject chosenTarget = ChooseTarget();
        // For an NPC spawned while no enemies exist this is null, and the agent then stays where
        // it is.
        currentTarget = chosenTarget?.GetComponent<Transform>();

        // Registering here lets NPC ChooseTarget calls find this enemy.
        if (tag == "Damageable") Enemies.Add(gameObject);
        if (tag == "NPC") Npcs.Add(gameObject);

        counter = 0;

        NavMeshHit navMeshHit;

        // Looks for the nearest navmesh point within 20 units of the target, or of this object
        // when there is no target; the destination is set only when such a point exists and the
        // agent already stands on the navmesh.
        if (NavMesh.SamplePosition((currentTarget ? currentTarget : transform).position, out navMeshHit, 20, NavMesh.AllAreas) && agent.isOnNavMesh)
        {
            agent.destination = navMeshHit.position;
            agent.isStopped = false;
        }
        else
        {
            Debug.LogWarning("Cannot find Navmesh position");
        }

        movement = GetComponent<Movement>();
    }

    void Update()
    {
        // Advances in every mode, so the attack cooldown keeps running while moving.
        counter += Time.deltaTime;

        // A disabled agent means manual steering, entered through the trigger handlers; enemies
        // then re-run SeekPlayer every frame.
        if (!agent.enabled && tag == "Damageable")
        {
            SeekPlayer();
            return;
        }
        else if (!agent.enabled && tag == "NPC")
        {
            // With no registered enemies, an NPC whose agent is disabled stays where it is.
            if(Enemies.Count != 0) SeekMonster();
        }
        else
        {
            UpdateRotation();
        }

    }

    /// <summary>
    /// Re-picks the nearest enemy on every call, so the NPC switches to whichever enemy is
    /// currently closest.
    /// </summary>
    private void SeekMonster()
    {
        if (currentTarget == null && Enemies.Count == 0) return;

        GameObject chosenTarget = ChooseTarget();
        currentTarget = chosenTarget?.GetComponent<Transform>();

        agent.enabled = false;
        Vector3 desiredVelocity;

        // Unit direction times MaxVelocity; for a target 4 units along x with MaxVelocity 3.5,
        // this is (3.5, 0, 0), and a distance of 4 exceeds a stoppingRadius of 1, so the NPC
        // moves.
        desiredVelocity = ((currentTarget.transform.position - transform.position).normalized) * MaxVelocity;
        distanceToTarget = (currentTarget.transform.position - transform.position).magnitude;

        if (distanceToTarget < stoppingRadius)
        {
            velocity = Vector3.zero;
            
            if (counter > waitForAttack)
            {
                _npcAnimation.PlayAttack();
                _npcInteract.DoAttack();
                counter = 0;
            }
        }

        else
        {
            // velocity is only ever set to zero in this class, so steering equals desiredVelocity;
            // only x and z reach Movement.
            Vector3 steering = desiredVelocity - velocity;
            movement.Move(new Vector2(steering.x, steering.z));

            _npcAnimation.PlayRunning();
        }
    }
    #endregion

    #region Event Methods

    /// <summary>
    /// An enemy chases the Player or NPC that entered, and keeps chasing it each frame because
    /// SeekPlayer disables the agent.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if ((other.tag == "Player" || other.tag == "NPC") && tag == "Damageable")
        {
            target = other.transform;
            SeekPlayer();
        }
        else if (other.tag == "Damageable" && tag == "NPC")
        {
            SeekMonster();
        }
    }
    /// <summary>
    /// Only the player leaving returns an enemy to agent pathing toward its building; an NPC
    /// leaving does not.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && tag == "Damageable")
        {
            agent.enabled = true;
            agent.SetDestination(currentTarget.position);
            agent.updateRotation = true;
        }
    }

    /// <summary>
    /// Replaces both shared lists so objects from the previous scene are no longer tracked; every
    /// instance runs this.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        enemies = new List<GameObject>();
        npcs = new List<GameObject>();
    }

    private void OnDestroy()
    {
        if (tag == "Damageable") Enemies.Remove(gameObject);
        if (tag == "NPC") Npcs.Remove(gameObject);
    }

    /// <summary>
    /// Acts only once the agent is within its stopping distance. Turning uses a per-frame factor of
    /// deltaTime times angularSpeed/50, for example 2.4 × deltaTime at an angularSpeed of 120.
    /// Without a target, the target rotation is the current rotation, so the object does not turn.
    /// </summary>
    private void UpdateRotation()
    {
        if (agent.remainingDistance < agent.stoppingDistance)
        {
            // Rotation During hit
            agent.updateRotation = true;
            Quaternion targetRotation = currentTarget ?
                Quaternion.LookRotation(currentTarget.transform.position - transform.position, Vector3.up) : transform.rotation;
            transform.rotation =
                Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * (agent.angularSpeed / 50));

            if(tag == "Damageable")
            {
                _enemyAnimation.StopRunning();
            }else if(tag == "NPC")
            {
                _npcAnimation.StopRunning();
            }
           
            AttackWhenNear();
        }
    }

    /// <summary>
    /// Fires at most once per waitForAttack seconds, then resets the shared counter.
    /// </summary>
    private void AttackWhenNear()
    {
        if (agent.remainingDistance < agent.stoppingDistance && counter > waitForAttack)
        {
            if (tag == "Damageable")
            {
                _enemyAnimation.PlayAttack();
                _enemyInteract.DoAttack();
            }
            else if (tag == "NPC")
            {
                _npcAnimation.PlayAttack();
                _npcInteract.DoAttack();
            }

            counter = 0;
        }
    }

    /// <summary>
    /// Linear scan for the nearest object by straight-line distance; on a tie the first one found
    /// is kept, and the result is null when the list is empty or the tag matches neither case.
    /// </summary>
    private GameObject ChooseTarget()
    {
        GameObject target = null;
        float distance = float.MaxValue;
        if (tag == "Damageable")
        {
            // house is the array found once in Start, so buildings that appear later are not
            // considered.
            foreach (GameObject a in house)
            {
                if ((transform.position - a.transform.position).magnitude < distance)
                {
                    target = a;
                    distance = (transform.position - a.transform.position).magnitude;
                }
            }
        } else if(tag == "NPC")
        {
            foreach (GameObject a in Enemies)
            {
                if ((transform.position - a.transform.position).magnitude < distance)
                {
                    target = a;
                    distance = (transform.position - a.transform.position).magnitude;
                }
            }
        }

        return target;
    }

    #endregion
    public void SeekPlayer()
    {
        // Disabled first so the navmesh does not fight the manual Movement steering below.
        agent.enabled = false;

        // Falls back to the agent, headed for its own target, when the chased object is gone.
        if (target == null || target.transform == null)
        {
            agent.enabled = true;
            agent.SetDestination((currentTarget ? currentTarget : transform).position);
            return;
        }

        Vector3 desiredVelocity;

        desiredVelocity = ((target.transform.position - transform.position).normalized) * MaxVelocity;
        distanceToTarget = (target.transform.position - transform.position).magnitude;

        // Same stop-and-attack rule as SeekMonster, measured to target instead of currentTarget.
        if (distanceToTarget < stoppingRadius)
        {
            velocity = Vector3.zero;

            if (counter > waitForAttack)
            {
                _enemyAnimation.PlayAttack();
                _enemyInteract.DoAttack();
                counter = 0;
            }
        }

        else
        {
            // Only x and z are passed on, and steering equals desiredVelocity because velocity
            // stays zero.
            Vector3 steering = desiredVelocity - velocity;
            movement.Move(new Vector2(steering.x, steering.z));
            _enemyAnimation.PlayRunning();
        }
    }


}
