/*
 * Keeps a single settings object alive across scene loads and copies the main menu's theme color,
 * font size, shadow flag and font style into it during Start. The load flag makes this copy happen
 * at most once per object. Other scripts reach the object through the static Instance and check
 * isInited first. DestroySettings removes it.
 */
using UnityEngine;

public class GlobalMenuSetting : MonoBehaviour
{

	public enum enDifficulty
    {
        easy,
        medium,
        hard
    }
    public enum enStyle
    {

		bold = 0,
		italic = 1,
		boldAndItalic = 2,
		normal = 3
    }
	
	public Color32 ThemeColor;
	public int FontSize;
	public bool HasShadowLine;
	public static GlobalMenuSetting Instance;
	public static bool isInited;
	public bool load;
	public bool NeedThemeColor;
	
	public enDifficulty DifficultyState;
	
	public enStyle FontStyle = enStyle.normal;
	 
	 void Awake ()
	{
		DontDestroyOnLoad(gameObject);
		gameObject.name = "GlobalSettings";
		load = false;
		isInited = true;
		
	}
	
	void Start () {
		Instance = GetComponent<GlobalMenuSetting>();
		if(!load)
		{
			NeedThemeColor = MacMainMenu.Instance.NeedThemeColor;
			ThemeColor = MacMainMenu.Instance.ThemeColor;
			FontSize = MacMainMenu.Instance.FontSize;
			HasShadowLine = MacMainMenu.Instance.HasShadowLine;
			
			// The two enums are matched by name, not by number, so a different numbering in
			// MacMainMenu.enStyle does no harm. Any value that is not normal, bold or italic
			// becomes boldAndItalic.
			if (MacMainMenu.Instance.MenuFontStyle == MacMainMenu.enStyle.normal)
				FontStyle = enStyle.normal;
			else if (MacMainMenu.Instance.MenuFontStyle == MacMainMenu.enStyle.bold)
				FontStyle = enStyle.bold;
			else if (MacMainMenu.Instance.MenuFontStyle == MacMainMenu.enStyle.italic)
				FontStyle = enStyle.italic;
			else
				FontStyle = enStyle.boldAndItalic;
			
			
			load = true;
		}
	}
	
	
	void Update () {
		
	}
	
	public void DestroySettings ()
	{
		Destroy(this.gameObject);
	}
}
