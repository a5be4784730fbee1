/*
 * Friendly warrior that steers directly toward the nearest entry in the shared enemies list every
 * frame and attacks when it is close. Its NavMeshAgent stays disabled while it has a target, and
 * movement goes through the Movement component instead. Its animation and interaction components
 * are fetched on first use and cached. Each instance registers in the shared npcs list on Start
 * and removes itself when destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace Assets.Scripts.Ai
{
    class WarriorBehaviour : AI
    {
        
        #region instance properties

        /// <summary>
        /// Fetched with GetComponent on the first read and cached afterwards; assigning null forces
        /// a new fetch on the next read.
        /// </summary>
        protected NPCAnimation NpcAnimation
        {
            get
            {
                if (npcAnimation == null)
                {
                    npcAnimation = GetComponent<NPCAnimation>();
                }
                return npcAnimation;
            }
            set
            {
                npcAnimation = value;
            }
        }

        protected NPCInteract NpcInteract
        {
            get
            {
                if (npcInteract == null)
                {
                    npcInteract = GetComponent<NPCInteract>();
                }
                return npcInteract;
            }
            set
            {
                npcInteract = value;
            }
        }

        #endregion

        #region fields
        
        private NPCInteract npcInteract;
        private NPCAnimation npcAnimation;
        #endregion

        #region methods

        // Start is called before the first frame update
        protected override void Start()
        {
            base.Start();
            // Added after base.Start, which creates the list if it is still null.
            npcs.Add(this.gameObject);
        }

        // Update is called once per frame
        protected override void Update()
        {
            base.Update();
            SeekTarget();
        }

        private void OnDestroy()
        {
            npcs.Remove(this.gameObject);
        }

        protected override void DoAttack()
        {
            NpcAnimation.PlayAttack();
            NpcInteract.DoAttack();
            counter = 0f;
        }

        protected override Transform GetClosestTarget()
        {
            Transform result = null;
            float lastClosest = float.MaxValue;

            // Destroyed enemies remove themselves from this list in OnDestroy. The search uses
            // true distance, and it returns null when the list is empty.
            foreach (var enemy in enemies)
            {
                float currentDistance = (transform.position - enemy.transform.position).magnitude;
                if (currentDistance < lastClosest)
                {
                    lastClosest = currentDistance;
                    result = enemy.transform;
                }

            }

            return result;
        }

        protected override void PlayDie()
        {
        }

        protected override void SeekTarget()
        {
            // The getter has already searched when the field was null, so this branch runs only
            // when no enemy was found; the warrior stops running and tries again on the next
            // frame.
            if (Target == null)
            {
                SetRunning(false);
                Target = GetClosestTarget();
                return;
            }
            
            // The getter re-enables the agent whenever it picks a new target, so this line turns
            // it off again before the steering step.
            agent.enabled = false;
            
            Vector3 desired = Target.transform.position - transform.position;
            desired = desired.normalized * MaxVelocity;
            distanceToTarget = (Target.transform.position - transform.position).magnitude;

            // Same rule as the enemy: stop inside stoppingRadius and attack only after the timer
            // passes waitForAttack.
            if (distanceToTarget < stoppingRadius)
            {
                velocity = Vector3.zero;
                if (counter > waitForAttack)
                {
                    SetRunning(false);
                    DoAttack();
                }
            }
            else
            {
                // velocity stays zero, so steering equals desired; its X and Z parts feed
                // Movement.
                var steering = desired - velocity;
                movement.Move(new Vector2(steering.x, steering.z));
                SetRunning(true);
            }
        }

        protected override void SetRunning(bool isRunning)
        {
            if (isRunning)
            {
                NpcAnimation.PlayRunning();
            }
            else
            {
                NpcAnimation.StopRunning();
            }
        }
        #endregion
    }
}
