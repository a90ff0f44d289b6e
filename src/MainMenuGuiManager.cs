/*
 * Tracks which main-menu screen is open and turns each Escape press into one step back. From
 * Default, Escape moves to QuitGame and raises OnQuitTheGame. From any other handled screen it
 * moves to that screen's parent and calls the matching Back method. Each Back method raises its
 * event for the screens listening and plays the button click through MainMenuSFX.
 */
using UnityEngine;

public class MainMenuGuiManager : UnitySingleton<MainMenuGuiManager>
{
	public enum MenuState {Default, WorldSelection, LevelSelection, Options, ResetGame, QuitGame, GallerySelection, ImageGallery, AudioGallery, LevelLoading, Credits, GameIsClosing, Purchasing}
	public MenuState menuState;
	
	public static event System.Action OnBackToDefault;
	public static event System.Action OnBackToWorldSelection;
	public static event System.Action OnBackToOptions;
	public static event System.Action OnBackToGallerySelection;
	public static event System.Action OnQuitTheGame;
	
	private void Awake()
	{
		menuState = MenuState.Default;
	}
	
	private void Update()
	{
		if(Input.GetButtonDown("Escape"))
		{
			// When Chartboost reports that it handled the back press, the menu state stays as it
			// is and blockInput is not cleared.
			if(Chartboost.CBBinding.onBackPressed() == true)
				return;

			// The parent map is: LevelSelection goes to WorldSelection; ResetGame and Credits go
			// to Options; WorldSelection, Options and GallerySelection go to Default; ImageGallery
			// and AudioGallery go to GallerySelection.
			if(UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.Default)
			{
				menuState = MenuState.QuitGame;
				QuitGame();
			}
			else if(UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.QuitGame || 
			        UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.Purchasing)
			{
				// QuitGame and Purchasing both fall back to Default.
				menuState = MenuState.Default;
				BackToDefault();
			}
			else if(UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.LevelSelection)
			{
				menuState = MenuState.WorldSelection;
				BackToWorldSelection();
			}
			else if(UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.ResetGame || 
			        UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.Credits)
			{
				menuState = MenuState.Options;
				BackToOptions();
			}
			else if(UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.WorldSelection || 
			        UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.Options || 
			        UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.GallerySelection)
			{
				menuState = MenuState.Default;
				BackToDefault();
			}
			else if(UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.ImageGallery || 
			        UnitySingleton<MainMenuGuiManager>.Instance.menuState == MenuState.AudioGallery)
			{
				menuState = MenuState.GallerySelection;
				BackToGallerySelection();
			}
			
			// Reached for every Escape that Chartboost did not take, including LevelLoading and
			// GameIsClosing, which match no branch and keep their state.
			UIManager.instance.blockInput = false;
		}
	}
	
	private void QuitGame()
	{
		// Only raises the event; this class does not quit the application itself.
		if(OnQuitTheGame != null)
			OnQuitTheGame();
	}
	
	public void BackToWorldSelection()
	{
		if(OnBackToWorldSelection != null)
			OnBackToWorldSelection();
			
		// Play SFX
		UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
	}
	
	public void BackToDefault()
	{
		if(OnBackToDefault != null)
			OnBackToDefault();
		
		// Play SFX
		UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
	}
	
	public void BackToOptions()
	{
		if(OnBackToOptions != null)
			OnBackToOptions();

		// Play SFX
		UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
	}

	public void BackToGallerySelection()
	{
		if(OnBackToGallerySelection != null)
			OnBackToGallerySelection();

		// Play SFX
		UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
	}
}
