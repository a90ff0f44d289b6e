/*
 * Displays "0" at start, then "count/3" from the game manager after each medallion collection.
 */
using UnityEngine;

public class MedallionCounter : MonoBehaviour 
{
	private SpriteText _text;
	
	private Transform _root;
	
	
	private void OnEnable()
	{
		MedallionCollect.OnCollectedMedallion += CollectMedallion;	
	}	
	
	
	private void OnDisable()
	{
		MedallionCollect.OnCollectedMedallion -= CollectMedallion;		
	}	
	
	
	private void Start()
	{
		_text = GetComponent<SpriteText>();	
		_text.Text = "0";
		
		_root = this.transform.parent;
		// Lowers the parent by 2.2 units in its local space, once at start.
		_root.transform.localPosition -= Vector3.up * 2.2f;
	}
	
	
	private void CollectMedallion()
	{
		_text.Text = UnitySingleton<GameManager>.Instance.medallionCount.ToString() + "/3";
	}
}
