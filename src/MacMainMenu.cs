using UnityEngine;

/// <summary>
/// The desktop main menu: the style GlobalMenuSetting copies for the game scenes, and the selected
/// item shared with GlobalSelect.
/// </summary>
public class MacMainMenu : MonoBehaviour {

	public enum enStyle { normal, bold, italic }

	public static MacMainMenu Instance;
	public static int CurSelectState;

	public bool NeedThemeColor;
	public Color32 ThemeColor;
	public int FontSize;
	public bool HasShadowLine;
	public enStyle MenuFontStyle;

	void Awake () {
		Instance = this;
	}
}
