/*
 * Shows 0 at Start, then copies GameManager's blueStoneCount into the text on every blue stone
 * collection, so the count itself is kept in GameManager.
 */
using UnityEngine;

public class BlueStoneCounter : MonoBehaviour 
{
	private SpriteText 	_text;

	private void OnEnable ()
	{
		BlueStoneCollect.OnCollectedBlueStone 	+= CollectBlueStone;
	}

	private void OnDisable()
	{
		BlueStoneCollect.OnCollectedBlueStone 	-= CollectBlueStone;
	}

	private void Start()
	{
		_text 			= GetComponent<SpriteText>();
		_text.Text		= "0";
	}

	private void CollectBlueStone(bool triple)
	{
		_text.Text		= GameManager.Instance.blueStoneCount.ToString();
	}
}
