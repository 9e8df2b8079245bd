/*
 * Drives a keyboard overlay for the in-game menu. Each frame it reads NGameMenu's state, shows the
 * Back, Restart, Exit and Next Level labels over a black screen whenever the game is not running,
 * and sets the range of indices that can be selected. The arrow keys move the shared static
 * CurSelectState inside that range and wrap around. Return then sends index 0 to resume, 1 to
 * restart, 2 to exit and anything higher to the next level. GlobalSelect reads the same index to
 * highlight labels. All of this runs only while standaloneSetup is true; Start sets it false,
 * which hides the overlay widget and leaves Update idle.
 */
using UnityEngine;

public class MacGameMenu : MonoBehaviour {
	
	[Header("Settings")]
	public bool HasNextLevel;
	[Header("Other")]
	public UILabel BackButton;
	public UILabel RestartButton;
	public UILabel ExitButton;
	public UILabel NextLevel;
	
	
	public GameObject BlackScreen;
	/// <summary>
	/// Highest selectable index: 2 covers Back, Restart and Exit, and 3 adds Next Level.
	/// </summary>
	private int maxSelecetStates;
	/// <summary>
	/// Lowest selectable index: 0 while paused, and 1 after a win or another end state, so Back at
	/// index 0 cannot be reached then.
	/// </summary>
	private int minSelectStates;
	
	/// <summary>
	/// It is static so GlobalSelect can read and write it without a reference. Start never resets
	/// it, so a value left from an earlier scene carries over.
	/// </summary>
	public static int CurSelectState;
	
	
	GameObject globalWidget;
	bool standaloneSetup;
	UILabel[] allLabels;
	
	
	public static MacGameMenu Instance;
	
	void Start () {
        Instance = gameObject.GetComponent<MacGameMenu>();
		standaloneSetup = false;
		// The first child holds the whole overlay, which is shown or hidden as one unit.
		globalWidget = transform.GetChild(0).gameObject;
		BlackScreen.SetActive(false);
		BackButton.gameObject.SetActive(false);
		RestartButton.gameObject.SetActive(false);
		ExitButton.gameObject.SetActive(false);
		NextLevel.gameObject.SetActive(false);
		
		
		
		if (standaloneSetup)
		{
			if (GlobalMenuSetting.isInited)
			{
				if (Localizator.isInited)
				{
					BackButton.text = Localizator.GetString("Back");
					RestartButton.text = Localizator.GetString("Restart");
					ExitButton.text = Localizator.GetString("Exit");

				}
				else
				{
					// Reloads the current scene when localization is not ready yet.
					CustomLevelLoader.LoadLevel(Application.loadedLevel);
				}
				
				if(HasNextLevel)
				{
					NextLevel.text = Localizator.GetString("NextLevel");
					NextLevel.gameObject.SetActive(true);
					maxSelecetStates = 3;
				}
				else
				{				
					NextLevel.gameObject.SetActive(false);
					maxSelecetStates = 2;
				}
				
				globalWidget.SetActive(true);
				
				// Hides the sprites of NGameMenu's own buttons so that only the overlay labels are
				// visible.
				NGameMenu.Instance.restartButton.GetComponent<UISprite>().enabled = false;
				NGameMenu.Instance.menuButton.GetComponent<UISprite>().enabled = false;
				NGameMenu.Instance.playBackButton.GetComponent<UISprite>().enabled = false;
				NGameMenu.Instance.pauseButton.GetComponent<UISprite>().enabled = false;
				NGameMenu.Instance.nextLevelButton.GetComponent<UISprite>().enabled = false;
				
				if (GlobalMenuSetting.Instance.NeedThemeColor)
				
				{
					SetMenuStyle();
				}
			}
		}
		else
		{
			globalWidget.SetActive(false);
		}
		
	} 
	void Update () {
		if (standaloneSetup)
		{
			if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.running)
			{
				if (Input.GetKeyDown(KeyCode.DownArrow))
				{
					// The index wraps in both directions. For example, with min 1 and max 2, Down
					// at 2 goes to 1 and Up at 1 goes to 2.
					if (CurSelectState < maxSelecetStates)
					{
						CurSelectState += 1;	
					}
					else
					{
						CurSelectState = minSelectStates;
					}
					
				}
				if (Input.GetKeyDown(KeyCode.UpArrow))
				{
					if (CurSelectState > minSelectStates)
					{
						CurSelectState -= 1;	
					}
					else
					{
						CurSelectState = maxSelecetStates;
					}
					
				}
				
				
				// Index 3 can only be reached when max is 3. That happens only on a win with
				// HasNextLevel set, so the final else leads to the next level only in that case.
				if (Input.GetKeyDown(KeyCode.Return))
				{
					if(CurSelectState == 0)
					{
						Resume();
					}
					
					else if(CurSelectState == 1)
					{
						RestartGame();
					}
					
					else if(CurSelectState == 2)
					{
						// Exit and next level are run through the label's UIEventTrigger click
						// delegates, in list order, rather than called directly. Whatever is wired
						// to the button therefore runs.
						ExitExecute();
					}
					
					else
					{
						OnNextLevelExecute();
					}
					
				}
				
				
				
			}
			
			
			
			// While the game runs, the menu labels and black screen are hidden.
			if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.running)
			{
				NGameMenu.Instance.pauseButton.SetActive(false);
				BlackScreen.SetActive(false);
				
				
				
				if (BackButton.gameObject.activeSelf){BackButton.gameObject.SetActive(false);}
				if (RestartButton.gameObject.activeSelf){RestartButton.gameObject.SetActive(false);}
				if (ExitButton.gameObject.activeSelf){ExitButton.gameObject.SetActive(false);}
				if (NextLevel.gameObject.activeSelf){NextLevel.gameObject.SetActive(false);}
			}
			else
			{
				// Paused is the only state that offers Back, so the range is 0 to 2.
				if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.paused)
				{
					
					maxSelecetStates = 2;
					minSelectStates = 0;
					
					
					if (!BackButton.gameObject.activeSelf){BackButton.gameObject.SetActive(true);}
					if (!RestartButton.gameObject.activeSelf){RestartButton.gameObject.SetActive(true);}
					if (!ExitButton.gameObject.activeSelf){ExitButton.gameObject.SetActive(true);}
					
					
				}
				else
				{
					
					// Every state other than running or paused shows Restart and Exit. Win also
					// adds Next Level when HasNextLevel is set. Other states, such as a loss, keep
					// the range at 1 to 2 and hide Next Level.
					if (!RestartButton.gameObject.activeSelf){RestartButton.gameObject.SetActive(true);}
					if (!ExitButton.gameObject.activeSelf){ExitButton.gameObject.SetActive(true);}
					
					
					if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win)
					{
						
						
						minSelectStates = 1;
						if (HasNextLevel)
						{
							NextLevel.gameObject.SetActive(true);
							maxSelecetStates = 3;
							
						}
						else
						{
							NextLevel.gameObject.SetActive(false);
							maxSelecetStates = 2;	
						}
					}
					else
					{
						maxSelecetStates = 2;
						minSelectStates = 1;
						NextLevel.gameObject.SetActive(false);
					} 
				}
				
				// While the overlay is up, the black screen is shown and NGameMenu's own restart,
				// menu and play-back objects are switched off so they do not overlap the labels.
				BlackScreen.SetActive(true);
				NGameMenu.Instance.restartButton.SetActive(false);
				NGameMenu.Instance.menuButton.SetActive(false);
				NGameMenu.Instance.playBackButton.SetActive(false);
			}
			
		}
		else
		{
		}
		
	}
	
	public void RestartGame()
	{
		NGameMenu.Instance.OnRestartButton_Click();
	}
	
	public void Resume()
	{
		NGameMenu.Instance.OnPlayBackButton_Click();
	}
	
	/// <summary>
	/// Destroys the persistent settings object before handing off to NGameMenu's menu button, so
	/// those settings do not carry back into the menu.
	/// </summary>
	public void Exit()
	{
		if (GlobalMenuSetting.isInited)
		{
			GlobalMenuSetting.Instance.DestroySettings();
		}
		NGameMenu.Instance.OnMenuButton_Click();
	}
	
	public void ExitExecute()
	{
		UIEventTrigger ExitButtonTrigger = ExitButton.gameObject.GetComponent<UIEventTrigger>();
		for (var i = 0; i < ExitButtonTrigger.onClick.Count;  i++)
		{
			ExitButtonTrigger.onClick[i].Execute();
		}
	}
	
	
	
	public void OnNextLevel()
	{
		NGameMenu.Instance.OnNextLevelButton_Click();
	}
	
	public void OnNextLevelExecute()
	{
		UIEventTrigger NextLevelTrigger = NextLevel.gameObject.GetComponent<UIEventTrigger>();
		for (var i = 0; i < NextLevelTrigger.onClick.Count;  i++)
		{
			NextLevelTrigger.onClick[i].Execute();
		}
	}
	
	
	
	/// <summary>
	/// For each label in allLabels, maps the stored style to Unity's FontStyle, uses an outline
	/// effect when HasShadowLine is set, and applies the theme color and font size.
	/// </summary>
	public void SetMenuStyle()
	{
		for (var i = 0; i < allLabels.Length; i++)
		{
			if (GlobalMenuSetting.Instance.FontStyle == GlobalMenuSetting.enStyle.normal) allLabels[i].fontStyle = FontStyle.Normal;
			else if (GlobalMenuSetting.Instance.FontStyle == GlobalMenuSetting.enStyle.bold) allLabels[i].fontStyle = FontStyle.Bold;
			else if (GlobalMenuSetting.Instance.FontStyle == GlobalMenuSetting.enStyle.italic) allLabels[i].fontStyle = FontStyle.Italic;
			else allLabels[i].fontStyle = FontStyle.BoldAndItalic;
			
			if (GlobalMenuSetting.Instance.HasShadowLine ) allLabels[i].effectStyle = UILabel.Effect.Outline;
			else allLabels[i].effectStyle = UILabel.Effect.None;
			
			allLabels[i].color = GlobalMenuSetting.Instance.ThemeColor;
			
			allLabels[i].fontSize = GlobalMenuSetting.Instance.FontSize;
			
			
		}
	}
}
