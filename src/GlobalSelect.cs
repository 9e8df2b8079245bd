/*
 * Scales a menu label up whenever the static selection index of the game menu or the main menu
 * equals this label's CurStateSelect, and scales it back otherwise. OnLabel also writes that
 * index, so calling it moves the keyboard selection onto this label. For levelselect, Update and
 * OnLabel do nothing beyond the tween.
 */
using UnityEngine;

public class GlobalSelect : MonoBehaviour {

	public enum enScene
	{
		game = 0,
		menu = 1,
		levelselect = 2
		
	}

	UILabel thisLabel;
	TweenScale thisTwin;
	public int CurStateSelect;
	public enScene SceneType;
	
	void Start () {
		thisLabel = GetComponent<UILabel>();
		thisTwin = GetComponent<TweenScale>();
		thisTwin.Play(false);
		
	}
	
	
	void Update () {
		if (SceneType == enScene.game)
		{
			if (MacGameMenu.CurSelectState == CurStateSelect)
			{
				OnLabel();
			}
			else
			{
				ExitLabel();
			}
		}
		else if (SceneType == enScene.menu)
		{
			if (MacMainMenu.CurSelectState == CurStateSelect)
			{
				OnLabel();
			}
			else
			{
				ExitLabel();
			}
		}
		else
		{
			
		}
	}
	
	public void OnLabel()
	{
		thisTwin.Play(true);
		if (SceneType == enScene.game)
		{
			MacGameMenu.CurSelectState = CurStateSelect;
		}
		else if (SceneType == enScene.menu)
		{
			MacMainMenu.CurSelectState = CurStateSelect;
		}
		else
		{
			
		}
	}
	
	public void ExitLabel()
	{
		thisTwin.Play(false);
	}
}
