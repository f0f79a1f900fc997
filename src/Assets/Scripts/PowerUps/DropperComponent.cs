/*
 * On the owner's death, rolls DropChance and, on success, spawns one power-up chosen by weight
 * from PowerUps, parented under EnemiesContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.PowerUps
{
	public class DropperComponent : MonoBehaviour
	{
		[Range(0, 1)]
		[SerializeField]
		private float DropChance = 0.3f;

		public List<RandomPowerUp> PowerUps;

		private readonly System.Random random = new System.Random();

		// Use this for initialization
		private void Start()
		{
			this.maxDropChance = this.PowerUps.Sum(x => x.DropChance);
			var body = this.GetComponent<BodyComponent>();
			if (body != null)
			{
				body.Death += OnDeath;
			}
		}

		private int maxDropChance;

		private void OnDeath(BodyComponent sender)
		{
			double point = this.random.NextDouble();
			// NextDouble returns a value in [0, 1), so a DropChance of 0.3 drops about 30% of the
			// time.
			if (point <= this.DropChance)
			{
				var powerUp = Instantiate(this.GetRandom(), transform.position, transform.rotation);
				powerUp.transform.parent = EnemiesContainer.Instance.transform;
			}
		}

		private PowerUpBase GetRandom()
		{
			// Picks an entry by walking the running sum of weights. Weights 50, 30 and 20 give
			// rolls from 0 to 99. A roll of 65 passes the first sum of 50 and stops at 80, so the
			// second entry is chosen. The walk never goes past the last entry.
			int rand = this.random.Next(0, this.maxDropChance);
			int i = 0;
			int sum = this.PowerUps[i].DropChance;
			while (rand >= sum && i < this.PowerUps.Count-1)
			{
				sum += this.PowerUps[++i].DropChance;
			}
			return this.PowerUps[i].PowerUp;
		}
	}

	[Serializable]
	public class RandomPowerUp
	{
		[Range(0, 100)]
		public int DropChance;
		public PowerUpBase PowerUp;
	}
}
