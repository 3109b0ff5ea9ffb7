/*
 * Child trigger of an enemy: when a Touch-tagged collider enters, it starts the parent's Enemy
 * walking, so the parent must carry Enemy.
 */
using UnityEngine;

namespace Platform
{
    public class EnemyTouch : MonoBehaviour
    {
        private Enemy enemy;

        void OnEnable()
        {
            enemy = transform.parent.GetComponent<Enemy>();
        }

        void OnTriggerEnter2D(Collider2D col)
        {
            if (col.CompareTag(Tags.Touch))
            {
                enemy.EnemyMove();
            }
        }
    }
}
