/*
 * Keeps a running score; UpdateScore adds the amount, negatives included, and rewrites the text.
 */
using Rooster;
using UnityEngine;

namespace Platform
{
	public class ScoreManager : SingletonGame<ScoreManager>
	{
		public int NumberScore { get; set; }

		public tk2dTextMesh TxtScore;

		public void UpdateScore(int score)
		{
			NumberScore += score;
			TxtScore.text = "Score : " + NumberScore;
		}
	}
}
