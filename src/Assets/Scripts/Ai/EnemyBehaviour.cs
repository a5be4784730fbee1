/*
 * Enemy agent that paths over the NavMesh to the nearest object tagged "Building" and attacks it
 * once it arrives. When a Player or NPC enters its trigger, it switches to direct steering toward
 * that unit. Whether the NavMeshAgent is enabled serves as the mode flag: Update runs SeekBuilding
 * while the agent is on and SeekTarget while it is off. Each instance registers in the shared
 * enemies list on Start and removes itself when destroyed.
 */
using System.Collections.Generic;
using Assets.Scripts.Interfaces;
using UnityEngine;
using UnityEngine.AI;

namespace Assets.Scripts.Ai
{
    class EnemyBehaviour : AI
    {
        protected EnemyAnimation _enemyAnimation;
        protected EnemyInteract _enemyInteract;

        // Start is called before the first frame update
        protected override void Start()
        {
            base.Start();
            _enemyInteract = GetComponent<EnemyInteract>();
            _enemyAnimation = GetComponent<EnemyAnimation>();
            // Added after base.Start, because that call creates the shared list if it is still
            // null.
            enemies.Add(this.gameObject);
        }

        // Update is called once per frame
        protected override void Update()
        {
            base.Update();

            // SeekTarget disables the agent while chasing a unit, which keeps Update on this
            // branch until a target is lost.
            if (agent.enabled == false)
            {
                SeekTarget();
            }
            else
            {
                SeekBuilding();
            }
        }

        protected override void DoAttack()
        {
            _enemyAnimation.PlayAttack();
            _enemyInteract.DoAttack();
            counter = 0f;
        }

        protected override void SetRunning(bool isRunning)
        {
            if (isRunning)
            {
                _enemyAnimation.PlayRunning();
            }
            else
            {
                _enemyAnimation.StopRunning();
            }
        }

        protected override void PlayDie()
        {
            _enemyAnimation.Die();
        }

        protected override Transform GetClosestTarget()
        {
            Transform result = null;
            // The tag lookup runs on every call. Squared distances keep the same ordering without
            // a square root (distances 3 and 4 compare as 9 and 16). The result is null when no
            // buildings exist.
            GameObject[] buildings = GameObject.FindGameObjectsWithTag("Building");
            float lastClosest = float.MaxValue;

            foreach (GameObject g in buildings)
            {
                float currentDistance = (g.transform.position - transform.position).sqrMagnitude;
                if (currentDistance < lastClosest)
                {
                    lastClosest = currentDistance;
                    result = g.transform;
                }
            }

            return result;
        }

        protected void OnTriggerEnter(Collider other)
        {
            if (other.tag == "Player" || other.tag == "NPC")
            {
                Target = other.transform;
                SeekTarget();
            }
        }

        protected void OnTriggerExit(Collider other)
        {
            // Only the unit currently being chased matters; other units leaving the trigger are
            // ignored.
            if ((other.tag == "Player" || other.tag == "NPC") && other.transform == Target)
            {
                agent.enabled = true;
               // If no building is found, the null check below reads Target again, and that read
               // runs a second building search.
               Target = GetClosestTarget();
               
               if (Target != null)
               {
                   agent.SetDestination(Target.position);
               }

               agent.updateRotation = true;
            }
        }

        private void OnDestroy()
        {
            enemies.Remove(this.gameObject);
        }

        protected override void SeekTarget()
        {
             // Turning the agent off lets the Movement component drive the transform, and it also
             // makes Update call this method again on the next frame.
             agent.enabled = false;

             // With no target, the agent is restored so that Update falls back to SeekBuilding.
             if (Target == null || Target.transform == null)
             {
                 agent.enabled = true;
                 return;
             }
            
            // Example: an offset of (3,0,4) normalizes to (0.6,0,0.8) and, with MaxVelocity 5,
            // becomes (3,0,4) again.
            Vector3 desired = Target.transform.position - transform.position;
            desired = desired.normalized * MaxVelocity;
            distanceToTarget = (Target.transform.position - transform.position).magnitude;

            if (distanceToTarget < stoppingRadius)
            {
                velocity = Vector3.zero;
                // Inside stoppingRadius the enemy stands still and attacks only once the timer
                // passes waitForAttack; DoAttack resets the timer.
                if (counter > waitForAttack)
                {
                    SetRunning(false);
                    DoAttack();
                }
            }
            else
            {
                // velocity is only ever set to zero, so steering equals desired; only its X and Z
                // parts go to Movement as a 2D input.
                var steering = desired - velocity;
                movement.Move(new Vector2(steering.x, steering.z));
                SetRunning(true);
            }
        }

        protected void SeekBuilding()
        {
            // Reading Target already tries a building search, so null here means no buildings
            // exist and the enemy idles.
            if (Target == null)
            {
                SetRunning(false);
                return;
            }
            // The running animation plays while the path is unfinished; UpdateRotation turns it
            // off on arrival.
            if (!AiArived())
            {
                SetRunning(true);
            }

            UpdateRotation(Target);
            AttackWhenNear();
        }
    }
}
