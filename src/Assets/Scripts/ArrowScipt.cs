using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// An arrow handed out by ArrowHolder. After SpawnArrow it deals its damage once, to the first
    /// object tagged Damageable that it meets, never to its shooter.
    /// </summary>
    public class ArrowScipt : MonoBehaviour
    {
        private GameObject _shooter;
        private int _damage;
        private bool _spent = true;

        /// <summary>
        /// Called again on a reused arrow, so its old flight is stopped before the next push.
        /// </summary>
        public void SpawnArrow(GameObject shooter, int damage)
        {
            _shooter = shooter;
            _damage = damage;
            _spent = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (_spent || other.gameObject == _shooter || !other.CompareTag("Damageable"))
            {
                return;
            }

            _spent = true;
            other.GetComponent<Stats>().GetDamage(_damage);
        }
    }
}
