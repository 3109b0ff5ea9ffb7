/*
 * Weapon hitbox: a hidden item it touches gets an explosion and is triggered, while an enemy body
 * or head gets an explosion and UpdateHeath on the nearest Enemy from itself upward, so head
 * colliders can be children.
 */
using UnityEngine;
using Rooster;

namespace Platform
{
	public class Weapon : MonoBehaviour
	{
		void OnTriggerEnter2D(Collider2D collider)
		{
			if (collider.CompareTag(Tags.Item))
			{
				var itemGame = collider.GetComponent<ItemGame>();

				if (itemGame != null && itemGame.isHidden)
				{
					PoolUtils.Spawn("[Explosion]Explosion1", collider.gameObject.transform.position, Quaternion.identity);
					itemGame.Action();
				}
			}
			else if (collider.CompareTag(Tags.Enemy) || collider.CompareTag(Tags.EnemyHead)) 
			{
				PoolUtils.Spawn("[Explosion]Explosion1", collider.gameObject.transform.position, Quaternion.identity);
				collider.GetComponentInParent<Enemy>().UpdateHeath();
			}
		}

	}
}
