/*
 * Holds the image, highlight and animator references for one lobby game tile.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameItemScript : MonoBehaviour
{
	public Image imageGameName;
	public Image imageBackground;
	public GameObject highlight;
	public string gameId;
	public Animator animator;

	public void SetGameName(Sprite spriteGameName)
	{
		if (imageGameName != null)
		{
			imageGameName.sprite = spriteGameName;
		}
	}

	void Start()
	{
		if (animator != null && animator.isActiveAndEnabled)
		{
			// A random normalized start time between 0 and 1 keeps the tiles from animating in
			// step. Layer -1 lets the Animator choose the state's layer.
			animator.Play("GameItemHighlight", -1, UnityEngine.Random.Range(0f, 1f));
		}
	}

	public void SetHasHighligh(bool isHighlight)
	{
		highlight.SetActive(isHighlight);
	}
}
