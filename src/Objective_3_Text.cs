/*
 * Sets this object's sprite text to a fixed "3" at start.
 */
using UnityEngine;

public class Objective_3_Text : MonoBehaviour 
{
	private SpriteText _text;
	
	
	private void Awake()
	{
		_text = GetComponent<SpriteText>();
	}
	
	
	private void Start()
	{
		_text.Text = "3";
		
	}
}
