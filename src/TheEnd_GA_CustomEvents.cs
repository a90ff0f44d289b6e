using UnityEngine;

public class TheEnd_GA_CustomEvents : MonoBehaviour
{
	private bool _hasFinishBefore;

	private void Awake()
	{
		_hasFinishBefore = PlayerPrefs.GetInt("HasFinishBefore",0) == 0 ? false : true;
	}

	private void Start()
	{
		if(!_hasFinishBefore)
		{
			#if !DEBUG_MODE
			GA.API.Design.NewEvent("GameComplete");
			#endif

			PlayerPrefs.SetInt("HasFinishBefore",1);
		}
	}
}
