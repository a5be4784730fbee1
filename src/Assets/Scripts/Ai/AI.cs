/*
 * Abstract base for navigation agents that pairs a NavMeshAgent with subclass hooks for targeting,
 * steering, animation and attacks. Start snaps the agent to a nearby NavMesh point and then leaves
 * the target empty, so the first read of Target asks the subclass for the closest target and sends
 * the agent toward it. Update advances an attack timer, which AttackWhenNear and the subclass
 * steering code compare with waitForAttack. Two static lists, shared by every instance, hold
 * registered enemies and NPCs and are replaced on each level load.
 */
using System.Collections.Generic;
using Assets.Scripts.Interfaces;
using UnityEngine;
using UnityEngine.AI;

namespace Assets.Scripts.Ai
{
    public abstract class AI : MonoBehaviour

    {        
        /// <summary>
        /// Subclass SeekTarget scales the normalized direction to the target to this length to get
        /// the desired steering vector.
        /// </summary>
        public float MaxVelocity = 5f;
        public float MaxForce = 15f;
        public float stoppingRadius = 5f;
        /// <summary>
        /// Seconds the counter must exceed before an attack; with 1, attacks come at most about
        /// once per second.
        /// </summary>
        public float waitForAttack = 1f;
        
        [SerializeField] private Transform target;
        /// <summary>
        /// Seconds since the last attack, added to in Update and reset to zero by each attack.
        /// </summary>
        protected float counter;
        protected Vector3 velocity;
        protected float distanceToTarget;
        protected NavMeshAgent agent;
        protected Movement movement;
        protected Stats stats;

        /// <summary>
        /// Shared by all subclasses: EnemyBehaviour adds itself here, and WarriorBehaviour searches
        /// this list for its targets.
        /// </summary>
        public static List<GameObject> enemies;
        public static List<GameObject> npcs;


        protected abstract void SetRunning(bool isRunning);

        protected abstract void DoAttack();
        protected abstract void PlayDie();
        protected abstract Transform GetClosestTarget();
        protected abstract void SeekTarget();

        public Transform Target
        {
            get
            {
                if (target == null)
                {
                    target = GetClosestTarget();
                    if (target != null)
                    {
                        // The agent is re-enabled first: SetDestination only succeeds on an
                        // enabled agent on the NavMesh.
                        agent.enabled = true;
                        // The field is already set by this point, so this inner Target read
                        // returns it directly and does not search again.
                        agent.SetDestination(Target.position);
                    }
                }

                return target;
            }

            set { target = value; }
        }

        // Start is called before the first frame update
        protected virtual void Start()
        {
            if (enemies == null) enemies = new List<GameObject>();
            if (npcs == null) npcs = new List<GameObject>();
            
            counter = 0f;
            velocity = Vector3.zero;
            agent = GetComponent<NavMeshAgent>();
            movement = GetComponent<Movement>();
            stats = GetComponent<Stats>();
            // The own transform is used briefly so that SamplePosition searches within 20 units of
            // this object; target is cleared again at the end of Start.
            target = this.transform;
            if (NavMesh.SamplePosition(target.position, out var hit, 20f, NavMesh.AllAreas)
                && agent.isOnNavMesh)
            {
                agent.destination = hit.position;
                agent.isStopped = false;
            }
            else
            {
                Debug.LogWarning("Cannot find Navmesh position");
            }

            target = null;
        }

        // Update is called once per frame
        protected virtual void Update()
        {
            counter += Time.deltaTime;
            
        }

        private void OnLevelWasLoaded(int level)
        {
            enemies = new List<GameObject>();
            npcs = new List<GameObject>();
        }

        protected bool AiArived()
        {
            return agent.remainingDistance < agent.stoppingDistance;
        }

        protected void UpdateRotation(Transform lockTo)
        {
            if (AiArived())
            {
                agent.updateRotation = true;
                Quaternion look = Quaternion.LookRotation(lockTo.position - transform.position,
                    Vector3.up);
                // The turn rate scales with angularSpeed: at 60 fps with angularSpeed 120, each
                // frame covers 0.04 of the way to the look rotation.
                transform.rotation = Quaternion.Slerp(transform.rotation, look, Time.deltaTime * (agent.angularSpeed / 50f)); 
                SetRunning(false);
            }    
        }

        protected void AttackWhenNear()
        {
            if (AiArived() && counter > waitForAttack)
            {
                DoAttack();
                counter = 0f;
            }
        }
    }
}
