/*
 * Player collision logic: Start registers the player with PlatformGameManager and saves its start
 * position as a checkpoint; each trigger entry is dispatched on the other collider's tag, and
 * Death runs once, disabling control and showing the lose popup.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

namespace Platform
{
	public class Player : MonoBehaviour
	{
		/// <summary>
		/// True for one second after a hit, set before the life is taken; while set, trap or enemy
		/// contacts cost nothing and enemy heads cannot be stomped.
		/// </summary>
		bool isProtected;

		CharacterJetpack jetpack;

		public GameObject protectObj;

		bool isDie = false;

		// Use this for initialization
		void Start()
		{
			jetpack = GetComponent<CharacterJetpack>();

			SingletonGame<PlatformGameManager>.Instance.Player = this;

			SingletonGame<CheckPointManager>.Instance.SaveCheckPoint(transform.position);
		}

		public void ResetJetpack()
		{
			jetpack.ResetJetpack();
		}

		void OnTriggerEnter2D(Collider2D collider)
		{
			if (collider.CompareTag(Tags.Item))
			{
				var item = collider.GetComponent<ItemGame>();

				if (item != null)
				{
					item.Action(true);
				}
			}
			else if (collider.CompareTag(Tags.GateItem))
			{
				var item = collider.GetComponent<GateItem>();

				if (item != null)
				{
					item.Action();
				}
			}
			else if (collider.CompareTag(Tags.Trap) || collider.CompareTag(Tags.Enemy))
			{
				if (isProtected == false && !isDie)
				{
					SoundManager.Instance.PlaySound("hit");
					
					isProtected = true;

					SingletonGame<LifeManager>.Instance.UpdateLife(-1);

					protectObj.SetActive(true);

					DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
					    {
						protectObj.SetActive(false);

						isProtected = false;

						
					});

					// Enemy contact also calls DeActiveHead on that enemy; traps lack an Enemy
					// component and skip this.
					if (collider.GetComponent(typeof(Enemy)))
					{
						
						collider.GetComponent<Enemy>().DeActiveHead();
					}
				}
				
			}
			else if (collider.CompareTag(Tags.Finish))
			{
				collider.GetComponent<FinishGate>().Action();
			}
			else if (collider.CompareTag(Tags.Out))
			{
				Death();

			}

			else if (collider.CompareTag(Tags.EnemyHead))
			{
				if (isProtected == false)
				{

					// The stomp bounces the player through JumpDown and kills the Enemy on the
					// head collider's parent, so the head must be a child of it.
					PersistentSingleton<InputManager>.Instance.JumpDown();

					collider.transform.parent.GetComponent<Enemy>().HeadDeath();

				}
			}
			else if (collider.CompareTag(Tags.BrickPlatform))
			{
				collider.GetComponent<BrickPlatform>().Action();
			}
			else if (collider.CompareTag(Tags.Lever))
			{
				collider.GetComponent<Lever>().Enable();
			}
		}

		void OnTriggerExit2D(Collider2D col)
		{
			if (col.CompareTag(Tags.Item))
			{
				var item = col.GetComponent<ItemGame>();

				// Leaving a Helper item hides the helper display.
				if (item.itemType == ItemGame.ItemType.Helper)
				{
					SingletonGame<HelperManager>.Instance.Hide();
				}
			}
		}

		public void Death()
		{
			// The isDie flag makes repeat calls do nothing and also stops trap and enemy hits from
			// counting after death.
			if (isDie)
			{
				return;
			}

			isDie = true;

			GetComponent<CharacterBehavior>().Disable();

			GetComponent<Renderer>().enabled = false;

			PoolUtils.Spawn("[Explosion]Explosion1", transform.position, Quaternion.identity);


			SingletonGame<UIManager>.Instance.ShowPopupLose();
		}
	}
}
